/*
 * Holds the move mode text and rate of a move-with-on/off command, and prints both on one line.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XMoveWithOnOff
    {
        // Public Properties

        [JsonProperty("Rate")]
        public int Rate { get; set; }


        [JsonProperty("MoveMode")]
        public string MoveMode { get; set; }

        // Methods

        public override string ToString()
        {
            // A null MoveMode prints as empty, e.g. Rate 20 gives "MoveMode = , Rate = 20".
            return $"MoveMode = {MoveMode}, Rate = {Rate}";
        }
    }
}
