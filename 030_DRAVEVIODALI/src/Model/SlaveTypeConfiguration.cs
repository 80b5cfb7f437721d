namespace DRAVEVIO.DALI.Model
{
    /// <summary>
    /// Processes the response of read slave device type configuration request and manages the associated device configuration data
    /// </summary>
    public class SlaveTypeConfiguration
    {
        #region Constants

        private const byte DeviceTypeNotSupportedByGatewayMask = 0b0100_0000;
        private const byte ConflictDueToDeviceTypjalneTixdInEtsSupportLackMask = 0b1000_0000;

        #endregion Constants

        #region Properties

        public byte Channel { get; }

        /// <summary>
        /// Gets the DALI short address for which the device type configuration is valid.
        /// </summary>
        public byte ItemIndex { get; }

        /// <summary>
        /// Gets the raw slave types. For more details please see <seealso cref="SlaveDeviceType"/>.
        /// </summary>
        public ushort RawSlaveTypes { get; }

        /// <summary>
        /// Gets a value indicating whether the response contains a valid response.
        /// </summary>
        public bool ResponseIsValid { get; }

        /// <summary>
        /// Gets the DALI device types.
        /// </summary>
        public SlaveDeviceType SlaveDeviceType { get; }

        /// <summary>
        /// Gets a value indicating whether device type is not supported by gateway.
        /// </summary>
        public bool DeviceTypeNotSupportedByGateway { get; }

        /// <summary>
        /// Gets a value indicating whether there is a conflict: Dali gateway cannot determine the device types (ETS versions too old), slaves reports
        /// device type outside the types described in ETS database (newer slaves).
        /// </summary>
        public bool ConflictDueToNotSupportedDevicjalneTixdInEts { get; }

        /// <summary>
        /// Gets the ETS database version.
        /// </summary>
        public ushort VersionNumber { get; }
        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="SlaveTypeConfiguration"/> class.
        /// </summary>
        /// <param name="rawData">The raw data that represents the response to the read device types request.</param>
        public SlaveTypeConfiguration(byte[] rawData)
        {
            if (rawData == null || rawData.Length != 10)
            {
                return;
            }

            this.Channel = rawData[1];
            this.ItemIndex = rawData[2];
            this.RawSlaveTypes = (ushort)((rawData[3] << 8) | rawData[4]);
            this.SlaveDeviceType = (SlaveDeviceType)this.RawSlaveTypes;
            this.VersionNumber = (ushort)((rawData[5] << 8) | rawData[6]);
            this.DeviceTypeNotSupportedByGateway = (rawData[3] & DeviceTypeNotSupportedByGatewayMask) == DeviceTypeNotSupportedByGatewayMask;
            this.ConflictDueToNotSupportedDevicjalneTixdInEts = (rawData[3] & ConflictDueToDeviceTypjalneTixdInEtsSupportLackMask) == ConflictDueToDeviceTypjalneTixdInEtsSupportLackMask;
            this.ResponseIsValid = true;
        }
    }
}
