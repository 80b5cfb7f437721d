namespace DRAVEVIO.DALI.Model
{
    /// <summary>
    /// Class to encapsulate the information of emergency test reports
    /// </summary>
    public class EmergencyTestReportDataItem
    {
        #region Properties

        /// <summary>
        /// Constant for the BatteryCapacity instance member, to be used when the battery value is not available.
        /// </summary>
        public const int BatteryCapacityUnavailableValue = -1;

        /// <summary>
        /// Gets the output number of the request
        /// </summary>
        public byte Output { get; }

        /// <summary>
        /// Gets the offset index of the item requested
        /// </summary>
        public byte ItemIndex { get; }

        /// <summary>
        /// Gets or sets the EmergencyTestType
        /// </summary>
        public EmergencyTestType TestType { get; set; }

        /// <summary>
        /// Gets or sets the EmergencyTestStatus
        /// </summary>
        public EmergencyTestStatus TestStatus { get; set; }

        /// <summary>
        /// Gets or sets the EmergencyTestResult
        /// </summary>
        public EmergencyTestResult TestResult { get; set; }

        /// <summary>
        /// Gets or sets the InhibitMode
        /// </summary>
        public bool InhibitMode { get; set; }

        /// <summary>
        /// Gets or sets the RestMode
        /// </summary>
        public bool RestMode { get; set; }

        /// <summary>
        /// Gets or sets LampFault
        /// </summary>
        public bool LampFault { get; set; }

        /// <summary>
        /// Gets or sets ConverterFault
        /// </summary>
        public bool ConverterFault { get; set; }

        /// <summary>
        /// Gets or sets BatteryCapacity
        /// </summary>
        public int BatteryCappacity { get; set; } = BatteryCapacityUnavailableValue;

        #endregion Properties

        /// <summary>
        /// Constructs a new EmergencyTestReportDataItem
        /// </summary>
        /// <param name="output">The output requested</param>
        /// <param name="itemIndex">The item index requested</param>
        public EmergencyTestReportDataItem(byte output, byte itemIndex)
        {
            Output = output;
            ItemIndex = itemIndex;
        }

        #region Overridden base methods

        public override bool Equals(object obj)
        {
            EmergencyTestReportDataItem otherObj = obj as EmergencyTestReportDataItem;

            return otherObj != null && Output == otherObj.Output && ItemIndex == otherObj.ItemIndex;
        }

        public override int GetHashCode()
        {
            int result = -1677534834;
            unchecked
            {
                result = result * -1521134295 + Output.GetHashCode();
                result = result * -1521134295 + ItemIndex.GetHashCode();
            }
            return result;
        }

        #endregion Overridden base methods
    }
}
