namespace BOSCommon.Data
{
    /// <summary>What kind of message a user's event is.</summary>
    public enum EventType
    {
        Event,
        Alert,
        InternalMail,
    }

    /// <summary>A message on a user's timeline: an event, an alert or an internal mail from another user.</summary>
    [Serializable]
    public class Event
    {
        public EventType MessageType { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        /// <summary>Web path of the image shown with the message.</summary>
        public string Image { get; set; }
        /// <summary>Path of the sending user (internal mail).</summary>
        public string From { get; set; }
        public string FromDisplay { get; set; }
        public string FromEmail { get; set; }
        /// <summary>Display names of the recipients (internal mail).</summary>
        public string To { get; set; }
        public DateTime Time { get; set; } = DateTime.Now;
        public bool Seen { get; set; }
        /// <summary>Sound the clients play, and text they speak after TTSDelay seconds.</summary>
        public string Sound { get; set; }
        public string TTSText { get; set; }
        public int TTSDelay { get; set; }

        public override string ToString() => Subject + ": " + Message;
    }
}
