/*
 * Turns an InstallationState value from a WPF binding into the user control shown for that state.
 * Each control is created the first time its state appears and is then kept in a static field.
 * Every converter instance and every later switch back to that state therefore gets the same
 * object, along with whatever state that object holds. The conversion is one-way only.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;

namespace Cyteza.Ets5.Setup
{
    /// <summary>
    /// Converts InstallationStates into embedded WPF UserControls.
    /// </summary>
    public class InstallationStateToControlConverter : IValueConverter
    {
        #region Caching instances
        /// <summary>
        /// The fields are static, so the cache is shared across all converter instances for the
        /// whole process. A control is never released once it has been created.
        /// </summary>
        private static InitializingControl _cachedInitializingControl;
        private static WelcomeControl _cachedWelcomeControl;
        private static InstallationDetectedControl _cachedDetectedControl;
        private static DifferentVersionDetectedControl _cachedDifferentVersionDetectedControl;
        private static ApplyingControl _cachedApplyingControl;
        private static InstallationCompleteControl _cachedCompleteControl;
        private static RebootRequiredControl _cachedRebootRequiredControl;
        #endregion

        #region Convertion
        /// <summary>
        /// Convert the value to a UserControl.
        /// </summary>
        /// <param name="value">State of the installation.</param>
        /// <param name="targetType">UserControl.</param>
        /// <param name="parameter">None.</param>
        /// <param name="culture">None.</param>
        /// <returns>UserControl matching the value.</returns>
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // This is an unboxing cast. A value that is not an InstallationState throws
            // InvalidCastException, and a null value throws NullReferenceException.
            switch ((InstallationState)value)
            {
                case (InstallationState.Initializing):
                    if (null == _cachedInitializingControl)
                    {
                        _cachedInitializingControl = new InitializingControl();
                    }
                    return _cachedInitializingControl;
                case (InstallationState.DetectedAbsent):
                    if (null == _cachedWelcomeControl)
                    {
                        _cachedWelcomeControl = new WelcomeControl();
                    }
                    return _cachedWelcomeControl;
                case (InstallationState.DetectedPresent):
                    if (null == _cachedDetectedControl)
                    {
                        _cachedDetectedControl = new InstallationDetectedControl();
                    }
                    return _cachedDetectedControl;
                case (InstallationState.Applying):
                    if (null == _cachedApplyingControl)
                    {
                        _cachedApplyingControl = new ApplyingControl();
                    }
                    return _cachedApplyingControl;
                case (InstallationState.DetectedDifferentVersion):
                    if (null == _cachedDifferentVersionDetectedControl)
                    {
                        _cachedDifferentVersionDetectedControl = new DifferentVersionDetectedControl();
                    }
                    return _cachedDifferentVersionDetectedControl;
                // The three terminal states share one completion control. Any difference between
                // them has to come from that control's own bindings.
                case (InstallationState.Applied):
                case (InstallationState.Failed):
                case (InstallationState.NoLicense):
                    if (null == _cachedCompleteControl)
                    {
                        _cachedCompleteControl = new InstallationCompleteControl();
                    }
                    return _cachedCompleteControl;
                case (InstallationState.RebootRequired):
                    if (null == _cachedRebootRequiredControl)
                    {
                        _cachedRebootRequiredControl = new RebootRequiredControl();
                    }
                    return _cachedRebootRequiredControl;
                // Any state without a case here, including a newly added enum member, makes the
                // binding fail with InvalidCastException.
                default:
                    throw new InvalidCastException();
            }
        }

        /// <summary>
        /// Convert back is not supported. It does not make sense in this context.
        /// </summary>
        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Throws on every call, so this converter only works in one-way bindings.
            throw new NotSupportedException();
        }
        #endregion 
    }
}
