namespace BOSCommon.Services.WebRTC
{
    /// <summary>An offer of the cloud tunnel to a device of the controller (the session a remote tool connects through).</summary>
    [Serializable]
    public class WebRTCOfferBOS4
    {
        public string SessionId { get; set; }
        /// <summary>The offer's session description.</summary>
        public string Sdp { get; set; }
        public DateTime Expires { get; set; }
    }
}
