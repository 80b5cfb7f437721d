namespace BOSCommon.Log.Common
{
    /// <summary>Severity of a device/server log message.</summary>
    public enum MessageType
    {
        Info,
        Warning,
        Error,
        Exception,
        Event,
        Information = Info,
    }
}
