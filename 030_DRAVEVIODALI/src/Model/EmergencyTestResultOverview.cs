namespace DRAVEVIO.DALI.Model
{
    /// <summary>
    /// Class to represent all the emergency test results available
    /// </summary>
    public class EmergencyTestResultOverview
    {
        #region Properties

        /// <summary>
        /// Gets the channel from the response to the CreateReadEmergencyTestResultRequest(output, offset)
        /// </summary>
        public byte Channel { get; }

        /// <summary>
        /// Gets the device addressed in the request
        /// </summary>
        public byte RequestedDevice { get; }

        /// <summary>
        /// Gets the IEC functional test ended indicator
        /// </summary>
        public bool FunctionTestEnded { get; }

        /// <summary>
        /// Gets the duration ended indicator IEC Partial Endurance Test
        /// </summary>
        public bool PartialEnduranceTestEnded { get; }

        /// <summary>
        /// Gets the IEC Endurance Test ended indicator
        /// </summary>
        public bool EnduranceTestEneded { get; }

        /// <summary>
        /// Gets whether there has been an error in the test with this device
        /// </summary>
        public bool TestResultError { get; }

        /// <summary>
        /// Gets whether the battery request was ended. The battery request could not be finished in time.
        /// </summary>
        public bool BatteryRequestEnded { get; }

        /// <summary>
        /// Gets whether there is a converter gear fault or not
        /// </summary>
        public bool ConverterFault { get; }

        /// <summary>
        /// Gets whether the battery operating life is too short
        /// </summary>
        public bool BatteryOperatingLifeTooShort { get; }

        /// <summary>
        /// Gets whether there is a battery fault
        /// </summary>
        public bool BatteryFault { get; }

        /// <summary>
        /// Gets whether there is a lampfault
        /// </summary>
        public bool LampFault { get; }

        /// <summary>
        /// Gets whether the functional test timed out
        /// </summary>
        public bool FuncitonalTestTimeout { get; }

        /// <summary>
        /// Gets whether the endurance test timed out
        /// </summary>
        public bool EnduranceTestTimeout { get; }

        /// <summary>
        /// Gets whether the funtional test was not passed
        /// </summary>
        public bool FunctionTestNotPassed { get; }

        /// <summary>
        /// Gets whether the endurance test was not passed
        /// </summary>
        public bool EnduranceTestNotPassed { get; }

        /// <summary>
        /// Gets the RAW value of the respective test result.
        /// For function tests contains the duration of the test in minutes.
        /// For endurance tests contains the duration of the test in hours.
        /// </summary>
        public byte DataOfRespectiveTestResult { get; }

        /// <summary>
        /// Gets the actual battery charge in percent divided by 100 (range is from 0 to 254=254%)
        /// If the slave does not support this indicator the value is set to 255.
        /// If the gateway does not monitor this indicator the valueis set to 255.
        /// </summary>
        public byte ActualBatteryCharge { get; }

        #endregion Properties

        public const double MaxBatteryLevel = 254;

        /// <summary>
        /// Constructs a new EmergencyTestResultOverview object
        /// </summary>
        /// <param name="channel">The channel of the request</param>
        /// <param name="deviceId">The DALI 6-bit device address of the request</param>
        /// <param name="payload">The raw data of the response of the emergency test result request</param>
        public EmergencyTestResultOverview(byte channel, byte deviceId, byte[] payload)
        {
            Channel = channel;
            RequestedDevice = deviceId;
            FunctionTestEnded = ((payload[0] & 0x01) == 0x01);
            PartialEnduranceTestEnded = ((payload[0] & 0x02) == 0x02);
            EnduranceTestEneded = ((payload[0] & 0x04) == 0x04);
            TestResultError = ((payload[0] & 0x08) == 0x08);
            BatteryRequestEnded = ((payload[0] & 0x10) == 0x10);
            ConverterFault = ((payload[1] & 0x01) == 0x01);
            BatteryOperatingLifeTooShort = ((payload[1] & 0x02) == 0x02);
            BatteryFault = ((payload[1] & 0x04) == 0x04);
            LampFault = ((payload[1] & 0x08) == 0x08);
            FuncitonalTestTimeout = ((payload[1] & 0x10) == 0x10);
            EnduranceTestTimeout = ((payload[1] & 0x20) == 0x20);
            FunctionTestNotPassed = ((payload[1] & 0x40) == 0x40);
            EnduranceTestNotPassed = ((payload[1] & 0x80) == 0x80);
            DataOfRespectiveTestResult = payload[2];

            if (payload.Length >= 4)
            {
                ActualBatteryCharge = payload[3];
            }
            else
            {
                ActualBatteryCharge = 255;
            }
        }
    }
}
