/*
 * Top-level device report from the gateway. On top of MessageBase it adds the cluster, link
 * quality, group, sender, source endpoint, battery level, attributes and frame payload, each
 * matched to a lower-case JSON key.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Zigbee.Devices;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XMessage : MessageBase
    {
        // Public Properties

        [JsonProperty("cluster")]
        public DeviceCluster? Cluster { get; set; }

        /// <summary>
        /// Every value type here is nullable, so a report that omits a key leaves it null instead
        /// of zero.
        /// </summary>
        [JsonProperty("linkquality")]
        public int? LinkQuality { get; set; }

        [JsonProperty("group")]
        public int? Group { get; set; }

        [JsonProperty("from")]
        public string From { get; set; }

        [JsonProperty("data")]
        public XData Data { get; set; }

        [JsonProperty("attributes")]
        public XMessageAttributes Attributes { get; set; }

        [JsonProperty("batterylevel")] 
        public double? BatteryLevel { get; set; }

        [JsonProperty("srcep")]
        public int? SourceEndPoint { get; set; }
    }
}
