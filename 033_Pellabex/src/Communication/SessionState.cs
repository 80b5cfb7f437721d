namespace Pellabex.Communication
{
    /// <summary>
    /// Represents which types of session are obtainable. BPA 500 Page 385
    /// </summary>
    public enum SessionState
    {
        NoAccessAndSessionIsStopped = 0x00,
        ReadAccessAndSessionIsRunning = 0x01,
        ReadWriteAccessAndSessionIsRunning = 0x02
    }
}
