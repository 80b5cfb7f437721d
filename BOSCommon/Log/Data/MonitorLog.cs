namespace BOSCommon.Log.Data
{
    /// <summary>A value change in the monitor log: written only while LoggingEnabled is set.</summary>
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

        public override string ToString() => $"{Time:G} {Path}.{Name} = {Value}";
    }
}
