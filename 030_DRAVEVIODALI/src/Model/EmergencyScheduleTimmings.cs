namespace DRAVEVIO.DALI.Model {
    using System;
    using System.Linq;

    /// <summary>
    /// Represents the data available after calling the CreateReadEmergencyLevelRequest
    /// </summary>
    public class EmergencyScheduleTimmings
    {
        #region Properties

        /// <summary>
        /// Gets the channel number
        /// </summary>
        public byte Channel { get; }

        /// <summary>
        /// Gets the device address
        /// </summary>
        public byte Device { get; }

        /// <summary>
        /// Gets whether the device is capable of auto test
        /// </summary>
        public bool AutoTestCapable { get; }

        /// <summary>
        /// Gets whether the gateway executes the emergency test automatically
        /// </summary>
        public bool AutoTestActivated { get; }

        #endregion Properties

        /// <summary>
        /// Constructs the EmergencyScheduleTimmings object from the raw response data
        /// </summary>
        /// <param name="rawResponse">The raw response data from the gateway for the CreateReadEmergencyLevelRequest request</param>
        public EmergencyScheduleTimmings(byte[] rawResponse)
        {
            if (rawResponse[0] != 0xE2) { throw new ArgumentException(string.Format("Expected response {0}, current response: {1}",
                (byte)0xE2, rawResponse[0])); }

            Channel = rawResponse[1];
            Device = rawResponse[2];
            AutoTestCapable = (rawResponse[3] & 0x02) == 0x02;
            AutoTestActivated = (rawResponse[3] & 0x04) == 0x04;
        }
    }
}
