/*
 * Wraps one scenes-cluster frame: a command identifier plus a recall or store payload. A payload
 * stays null when the JSON lacks its key.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XScenesClusterFrame
    {
        // Public Properties

        [JsonProperty("CommandIdentifier")]
        public string CommandIdentifier { get; set; }

        [JsonProperty("RecallScene")]
        public XRecallScene RecallScene { get; set; }

        [JsonProperty("StoreScene")]
        public XStoreScene StoreScene { get; set; }

    }
}
