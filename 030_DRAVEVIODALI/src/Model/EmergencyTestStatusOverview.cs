namespace DRAVEVIO.DALI.Model
{
    public class EmergencyTestStatusOverview
    {
        #region Properties

        /// <summary>
        /// Gets the EmergencyTestType
        /// </summary>
        public EmergencyTestType EmergencyTestType { get; }

        /// <summary>
        /// Gets the EmergencyTestStatus
        /// </summary>
        public EmergencyTestStatus EmergencyTestStatus { get; }

        /// <summary>
        /// Gets whether the test has been triggered manually
        /// </summary>
        public bool TestHasBeenManuallyTriggered { get; }

        /// <summary>
        /// Gets whether Rest mode is currently active
        /// </summary>
        public bool RestModeActive { get; }

        /// <summary>
        /// Gets whether Inhibit mode is currently active
        /// </summary>
        public bool InhibitModeActive { get; }

        #endregion Properties

        /// <summary>
        /// Constructs a new EmergencyTestStatus object given the raw response to the emergency test status request
        /// </summary>
        /// <param name="rawData">The data form the response of the emergency test status request</param>
        public EmergencyTestStatusOverview(byte rawData)
        {
            EmergencyTestType = (EmergencyTestType)(rawData & 0b111);
            EmergencyTestStatus = (EmergencyTestStatus)((rawData & 0b11000) >> 3);
            TestHasBeenManuallyTriggered = (rawData & 0b100000) == 0b100000;
            RestModeActive = (rawData & 0b1000000) == 0b1000000;
            InhibitModeActive = (rawData & 0b10000000) == 0b10000000;
        }
    }
}
