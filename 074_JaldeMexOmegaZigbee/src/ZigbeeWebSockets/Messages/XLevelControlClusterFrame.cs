/*
 * Wraps one level-control frame: a command identifier plus a move or move-with-on/off payload. A
 * payload stays null when its key is absent.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XLevelControlClusterFrame
    {
        // Public Properties

        [JsonProperty("CommandIdentifier")]
        public string CommandIdentifier { get; set; }

        [JsonProperty("Move")] 
        public XMove Move { get; set; }

        [JsonProperty("MoveWithOnOff")] 
        public XMoveWithOnOff MoveWithOnOff { get; set; }
    }
}
