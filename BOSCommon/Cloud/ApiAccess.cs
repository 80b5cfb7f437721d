namespace BOSCommon.Cloud
{
    /// <summary>A voice-assistant service a user may be granted access to.</summary>
    public enum ApiType
    {
        Alexa,
        GoogleHome,
    }

    /// <summary>One user's access to a group of devices of a voice assistant, as the cloud keeps it.</summary>
    [Serializable]
    public class ApiAccess
    {
        /// <summary>The user's e-mail address in lower case.</summary>
        public string EmailNormalized { get; set; }

        /// <summary>Name of the device group (the Alexa endpoints or Google devices node).</summary>
        public string GroupName { get; set; }

        public ApiType Type { get; set; }
    }
}
