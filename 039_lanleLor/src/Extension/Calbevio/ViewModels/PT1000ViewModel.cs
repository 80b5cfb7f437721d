/*
 * Status page for the PT1000 analog channel with its thresholds. The three constructors differ
 * only in how threshold labels reach the base class. All of them finish in Initialize, which sets
 * the out-of-range text, the help displayer and whether the page is enabled. OnEnter refreshes the
 * channel and shows the PT1000 help page.
 */
using Extension.Calbevio.Localization;
using lanleLor.AnalogDevice;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Model;
using lanleLor.AnalogDevice.ViewModels;
using lanleLor.Base.Interfaces;

namespace Extension.Calbevio.ViewModels
{
    public class PT1000ViewModel : ChannelWithThresholdsWithBorderViewModel
    {
        /// <summary>
        /// With only one set of labels, the same four texts are passed for both threshold 1 and
        /// threshold 2.
        /// </summary>
        public PT1000ViewModel(ChannelConfiguration channelConfiguration, string caption, string valueName, string thresholdValueLowerLimitLabel, string thresholdValueLowerLimitFallsBelowHeader, string thresholdValueUpperLimitLabel, string thresholdValueUpperLimitExceedsHeader, IAnalogDevice device, IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, new ThresholdLabels(thresholdValueLowerLimitLabel, thresholdValueLowerLimitFallsBelowHeader, thresholdValueUpperLimitLabel, thresholdValueUpperLimitExceedsHeader, thresholdValueLowerLimitLabel, thresholdValueLowerLimitFallsBelowHeader, thresholdValueUpperLimitLabel, thresholdValueUpperLimitExceedsHeader), caption, valueName, device, "")
        {
            Initialize(helpDisplayer, channelConfiguration);
        }

        /// <summary>
        /// Takes separate labels for threshold 1 and threshold 2, in that order.
        /// </summary>
        public PT1000ViewModel(ChannelConfiguration channelConfiguration, string caption, string valueName, string thresholdValue1LowerLimitLabel, string thresholdValue1LowerLimitFallsBelowHeader, string thresholdValue1UpperLimitLabel, string thresholdValue1UpperLimitExceedsHeader, string thresholdValue2LowerLimitLabel, string thresholdValue2LowerLimitFallsBelowHeader, string thresholdValue2UpperLimitLabel, string thresholdValue2UpperLimitExceedsHeader, IAnalogDevice device, IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, new ThresholdLabels(thresholdValue1LowerLimitLabel, thresholdValue1LowerLimitFallsBelowHeader, thresholdValue1UpperLimitLabel, thresholdValue1UpperLimitExceedsHeader, thresholdValue2LowerLimitLabel, thresholdValue2LowerLimitFallsBelowHeader, thresholdValue2UpperLimitLabel, thresholdValue2UpperLimitExceedsHeader), caption, valueName, device, "")
        {
            Initialize(helpDisplayer, channelConfiguration);
        }

        /// <summary>
        /// Uses the base overload that takes no threshold labels.
        /// </summary>
        public PT1000ViewModel(ChannelConfiguration channelConfiguration, string caption, IAnalogDevice device, IHelpDisplayer helpDisplayer)
            : base(channelConfiguration, caption, device)
        {
            Initialize(helpDisplayer, channelConfiguration);
        }

        private void Initialize(IHelpDisplayer helpDisplayer, ChannelConfiguration channelConfiguration)
        {
            // This page uses the OutOfRange text, whereas the temperature, rain and wind pages use
            // SensorError.
            OutOfRangeLabel = LocalizableStrings.GetValue(lanleLor.AnalogDevice.Localization.LocalizableStrings.Messages, "OutOfRange");
            HelpDisplayer = helpDisplayer;
            // The page is enabled only when the configuration marks the channel as in use.
            IsEnabled = channelConfiguration.ChannelInUse == AnalogNoYes.Yes;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Refreshes the fixed Pt1000 channel number rather than ChannelNumber. It does not
            // call ClearCommunication first, as the other channel pages do.
            Device.ScheduleAnalogInputDataRefresh((byte)AnalogChannel.Pt1000);
            HelpDisplayer.DisplayHelp(HelpDisplayer.HelpUtils.GetHelpSource("Extension.Calbevio.Help.CalbevioHelpPT1000_{0}.html"));
        }
    }
}
