namespace BOSCommon.Log.Data
{
    /// <summary>What a debug log line comes from.</summary>
    public enum DebugLogSourceType
    {
        Info,
        Error,
        Warning,
        API,
        Ascii,
        Hex,
        Send,
        Receive,
        Driver,
        Connector,
        Endpoint,
        HomeKit,
        HapSocket,
    }
}
