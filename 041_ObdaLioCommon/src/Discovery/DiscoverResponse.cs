using Newtonsoft.Json;

namespace ObdaLio.Common.Discovery
{
    /// <summary>The Alexa.Discovery Discover.Response event: the endpoints of an appliance group.</summary>
    public class DiscoverResponse
    {
        public DiscoverResponse()
        {
            Event = new AlexaEvent();
            Event.Header.Namespace = "Alexa.Discovery";
            Event.Header.Name = "Discover.Response";
            Event.Header.PayloadVersion = "3";
            Event.Header.MessageId = Guid.NewGuid().ToString();
        }

        [JsonProperty("event")]
        public AlexaEvent Event { get; set; }
    }

    public class DiscoveryPayload
    {
        [JsonProperty("endpoints")]
        public List<DiscoveryEndpoint> Endpoints { get; set; } = new List<DiscoveryEndpoint>();
    }

    /// <summary>One endpoint as discovery lists it: its id, names, display categories, cookie and capabilities.</summary>
    public class DiscoveryEndpoint
    {
        public DiscoveryEndpoint(string endpointId, string manufacturerName, string friendlyName, string description,
            List<AlexaDisplayCategory> displayCategories, List<AlexaCapability> capabilities)
        {
            EndpointId = endpointId;
            ManufacturerName = manufacturerName;
            FriendlyName = friendlyName;
            Description = description;
            DisplayCategories = displayCategories;
            Capabilities = capabilities;
            Cookie = new Dictionary<string, string>();
        }

        [JsonProperty("endpointId")]
        public string EndpointId { get; set; }

        [JsonProperty("manufacturerName")]
        public string ManufacturerName { get; set; }

        [JsonProperty("friendlyName")]
        public string FriendlyName { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("displayCategories")]
        public List<AlexaDisplayCategory> DisplayCategories { get; set; }

        [JsonProperty("cookie")]
        public Dictionary<string, string> Cookie { get; set; }

        [JsonProperty("capabilities")]
        public List<AlexaCapability> Capabilities { get; set; }
    }
}
