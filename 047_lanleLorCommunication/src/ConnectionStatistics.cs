namespace lanleLor.Communication
{
    /// <summary>
    /// Counts the requests sent to the device over the open connection.
    /// </summary>
    public class ConnectionStatistics
    {
        public bool IsCommunicationRunning { get; set; }
        public int SentReadRequests { get; set; }
        public int SentWriteRequests { get; set; }

        public void Reset()
        {
            SentReadRequests = 0;
            SentWriteRequests = 0;
        }
    }
}
