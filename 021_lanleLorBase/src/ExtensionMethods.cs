using lanleLor.Base.Localization;
using Cyteza.Falcon;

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
            return value ? LocalizableStrings.Instance["MessageBoxYes"] : LocalizableStrings.Instance["MessageBoxNo"];
        }

        public static MediationResult Convert(this ConnectorExceptionCause reason)
        {
            switch (reason)
            {
                case ConnectorExceptionCause.ConnectionAlreadyEstablished:
                case ConnectorExceptionCause.DeviceAlreadyInUse:
                    return MediationResult.ConnectionToDeviceIsAlreadyOpened;
                case ConnectorExceptionCause.ConnectionRefused:
                    return MediationResult.ConnectionToDeviceIsRefused;
                case ConnectorExceptionCause.NoConnectionAvailable:
                    return MediationResult.NoConnectionsAvailable;
                case ConnectorExceptionCause.OptionNotSupported:
                    return MediationResult.ConnectionOptionIsNotSupported;
                case ConnectorExceptionCause.UnsupportedConnectionType:
                    return MediationResult.ConnectionTypeIsNotSupported;
                default:
                    return MediationResult.UnknownError;
            }
        }

        #endregion Public Methods

    }
}
