namespace BOSCommon.Cloud
{
    /// <summary>The outcome of a message sent through the server or the cloud (e-mail, push, synchronisation).</summary>
    [Serializable]
    public class SendMessageResult
    {
        public SendMessageResult()
        {
        }

        public SendMessageResult(bool success, string status)
        {
            Success = success;
            Status = status;
        }

        public bool Success { get; set; }

        /// <summary>Why it failed (empty on success).</summary>
        public string Status { get; set; }
    }
}
