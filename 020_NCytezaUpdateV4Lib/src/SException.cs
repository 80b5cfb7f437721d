/*
 * Named string constants grouped in a struct. Most values are short identifier-like keys, some
 * equal to their constant name and some different, such as BusConnection mapping to
 * "MediumFailure".
 */
namespace NCytezaUpdateV4Lib
{
    public struct SException
    {
        public const string LoadingSecurityData = "LoadingSecurityData";
        public const string UserIdNotFound = "UserIdNotFound";
        public const string TunnelNotAvailable = "TunnelNotAvailable";
        public const string Secure = "Secure";
        public const string DeviceSecure = "DeviceSecure";
        /// <summary>
        /// Unlike the other keys, this value is an English phrase with spaces rather than an
        /// identifier.
        /// </summary>
        public const string ConnectionFailed = "Failed to connect to";
        public const string SecureTunnel = "SecureTunnel";
        public const string BusConnection = "MediumFailure";
        public const string WrongTunnel = "ConnectionTypeIsNotSupported";
        public const string DeviceTimeout = "ConnectFailedNoResponse";
        public const string DeviceConnectionRefused = "ConnectRefused";
        public const string UpdateCancelled = "Cancel";
        public const string InterfaceNotFound = "InterfaceNotFound";
        public const string NoMoreConnections = "NoMoreConnections";
        public const string NoValidKeyringFile = "NoValidKeyringFile";
        public const string DeviceConnectionAfterFactoryReset = "DeviceConnectionAfterFactoryReset";
        /// <summary>
        /// This value is a complete German sentence rather than a key.
        /// </summary>
        public const string DeviceConnectionAfterInstallation = "Verbindung zum Device nach Update installation fehlgeschlagen. Device manuell prüfen.";
    }
}
