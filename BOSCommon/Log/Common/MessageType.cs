namespace BOSCommon.Log.Common
{
    /// <summary>Severity of a device/server log message.</summary>
    public enum MessageType
    {
        Info,
        Warning,
        Error,
        Exception,
        /// <summary>A message the user should notice (a failed delivery...).</summary>
        Alert,
        Event,
        Information = Info,
    }
}
