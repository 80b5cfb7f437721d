namespace BOSCommon.Log.Data
{
    /// <summary>The monitor log of value changes: written only while LoggingEnabled is set.</summary>
    [Serializable]
    public class MonitorLog : LogDataCommon
    {
        public const string TableName = "Monitor";

        public static bool LoggingEnabled { get; set; } = true;

        public DebugLogSourceType SourceType { get; set; }
        /// <summary>Path of the node whose value changed.</summary>
        public string Path { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
