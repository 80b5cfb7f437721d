/*
 * Replies of the object-list, object-address and config-list actions. The configuration comes as
 * one flat object of text values, the same form config-save sends.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp.Models
{
    public class GetObjectsRoot
    {
        [JsonProperty("data")]
        public List<GetObjectsData> Data { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }

    /// <summary>
    /// One group object of the gateway.
    /// </summary>
    public class GetObjectsData
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("address")]
        public string Address { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("datatype")]
        public int DataType { get; set; }
    }

    public class GetAddressRoot
    {
        [JsonProperty("data")]
        public int Data { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }

    public class GetConfigurationRoot
    {
        [JsonProperty("data")]
        public GetConfigurationData Data { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }

    public class GetConfigurationData
    {
        [JsonProperty("config")]
        public Dictionary<string, string> ConfigEntries { get; set; } = new Dictionary<string, string>();
    }
}
