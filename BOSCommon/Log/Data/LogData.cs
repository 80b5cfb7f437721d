using BOSCommon.Log.Common;

namespace BOSCommon.Log.Data
{
    /// <summary>An entry of one of the server's logs (the table it lies in is the type's TableName).</summary>
    [Serializable]
    public class LogDataCommon
    {
        public DateTime Time { get; set; }
        /// <summary>The message, stored by its name and translated for the reader.</summary>
        public string Message { get; set; }
    }

    /// <summary>A debug line of a node or driver.</summary>
    [Serializable]
    public class DebugLog : LogDataCommon
    {
        public const string TableName = "DebugLog";
        public DebugLogSourceType SourceType { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>A value change recorded while monitoring is on.</summary>
    [Serializable]
    public class MonitorLog : DebugLog
    {
        public new const string TableName = "MonitorLog";
    }

    /// <summary>What a user did in the clients.</summary>
    [Serializable]
    public class UsersLog : LogDataCommon
    {
        public const string TableName = "UsersLog";
        public string User { get; set; }
        public string SourceType { get; set; }
    }

    /// <summary>What an administrator changed in the configuration.</summary>
    [Serializable]
    public class AdminLog : UsersLog
    {
        public new const string TableName = "AdminLog";
    }

    /// <summary>A message of a device (driver) node.</summary>
    [Serializable]
    public class DevicesLog : LogDataCommon
    {
        public const string TableName = "DevicesLog";
        public string Device { get; set; }
        public MessageType Type { get; set; }
    }
}
