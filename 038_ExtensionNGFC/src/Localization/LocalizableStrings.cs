/*
 * Loads the extension's localized message dictionary from a XAML resource compiled into the
 * Extension.NGFC assembly and defines the keys used to look up entries in it; each key's value is
 * the text of its own constant name.
 */
using System;
using System.Windows;

namespace Extension.NGFC.Localization
{
    internal static class LocalizableStrings
    {
        #region Internal

        /// <summary>
        /// The dictionary is built once, when the static field is first initialized. Assigning
        /// Source reads the XAML at that moment, so a missing or malformed resource surfaces as a
        /// TypeInitializationException on the first access to Messages.
        /// </summary>
        internal static readonly ResourceDictionary Messages = new ResourceDictionary
        {
            Source = new Uri("pack://application:,,,/Extension.NGFC;component/Localization/LocalizableStrings.xaml", UriKind.RelativeOrAbsolute)
        };

        #endregion

        // The keys the code names with nameof (the dictionary's keys are these names).
        internal const string NgfcActivate = nameof(NgfcActivate);
        internal const string NgfcBlind = nameof(NgfcBlind);
        internal const string NgfcCooling = nameof(NgfcCooling);
        internal const string NgfcDeactivate = nameof(NgfcDeactivate);
        internal const string NgfcDeactivated = nameof(NgfcDeactivated);
        internal const string NgfcGlareProtection = nameof(NgfcGlareProtection);
        internal const string NgfcHeating = nameof(NgfcHeating);
        internal const string NgfcHeatingCoolingAutomatic = nameof(NgfcHeatingCoolingAutomatic);
        internal const string NgfcHeight = nameof(NgfcHeight);
        internal const string NgfcInStandby = nameof(NgfcInStandby);
        internal const string NgfcNoThreshold = nameof(NgfcNoThreshold);
        internal const string NgfcNotActive = nameof(NgfcNotActive);
        internal const string NgfcNotEnabled = nameof(NgfcNotEnabled);
        internal const string NgfcNotEnabledInEts = nameof(NgfcNotEnabledInEts);
        internal const string NgfcOverHeatingProtection = nameof(NgfcOverHeatingProtection);
        internal const string NgfcOverriddenByPriority = nameof(NgfcOverriddenByPriority);
        internal const string NgfcPriority = nameof(NgfcPriority);
        internal const string NgfcRollerShutter = nameof(NgfcRollerShutter);
        internal const string NgfcShutter = nameof(NgfcShutter);
        internal const string NgfcSlat = nameof(NgfcSlat);
        /// <summary>
        /// For example, NgfcThresholdX holds exactly the string "NgfcThresholdX". Renaming any
        /// constant here changes its key, so the matching entry in the XAML must be renamed too.
        /// </summary>
        internal const string NgfcThresholdX = nameof(NgfcThresholdX);
        internal const string NgfcVenetianBlind = nameof(NgfcVenetianBlind);
    }
}
