namespace BOSCommon.Log.Data
{
    /// <summary>A line of the debug log of the nodes (NodeBase.WriteDebug): written only while DebugEnabled is set.</summary>
    [Serializable]
    public class DebugLog : LogDataCommon
    {
        public const string TableName = "Debug";

        public static bool DebugEnabled { get; set; } = true;

        public DebugLogSourceType SourceType { get; set; }
        /// <summary>Path of the node that wrote the line.</summary>
        public string Path { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        public override string ToString() => $"{Time:G} [{SourceType}] {Path}: {Value}";
    }
}
