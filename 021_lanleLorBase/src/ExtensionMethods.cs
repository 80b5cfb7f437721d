/*
 * Small extension helpers: one renders a bool as localized yes/no text, and one maps connector
 * failure reasons onto MediationResult values.
 */
using lanleLor.Base.Localization;
using Cyteza.Bus.Common.Exceptions;

namespace lanleLor.Base
{
    /// <summary>
    ///  Holds definitions of extension methods.
    /// </summary>
    public static class ExtensionMethods
    {

        #region Public Methods

        /// <summary>
        /// Renders the value as a localized yes or no.
        /// </summary>
        /// <param name="value">The value to render.</param>
        public static string RenderToNoYes(this bool value)
        {
            // Looks up the MessageBoxYes or MessageBoxNo key in the shared localized string table.
            return value ? LocalizableStrings.Instance["MessageBoxYes"] : LocalizableStrings.Instance["MessageBoxNo"];
        }

        public static MediationResult Convert(this ConnectorException.Reason reason)
        {
            // Two reasons collapse into ConnectionToDeviceIsAlreadyOpened, and any reason not
            // listed maps to UnknownError, so a new enum member needs a case here to get its own
            // result.
            switch (reason)
            {
                case ConnectorException.Reason.DeviceIsAlreadyOpened:
                case ConnectorException.Reason.DeviceIsAlreadyConnectedOrLocked:
                    return MediationResult.ConnectionToDeviceIsAlreadyOpened;
                case ConnectorException.Reason.NotInModeToSucceed:
                    return MediationResult.ConnectionToDeviceIsRefused;
                case ConnectorException.Reason.NoValidVersion:
                    return MediationResult.ConnectionTypeIsNotSupported;
                default:
                    return MediationResult.UnknownError;
            }
        }

        #endregion Public Methods

    }
}
