/*
 * Holds the command identifier text of an identify-cluster frame, which is null when the JSON has
 * none.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XIdentifyClusterFrame
    {
        // Public Properties

        [JsonProperty("CommandIdentifier")] 
        public string CommandIdentifier { get; set; }
    }
}
