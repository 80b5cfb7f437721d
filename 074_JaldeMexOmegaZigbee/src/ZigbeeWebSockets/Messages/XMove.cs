/*
 * Holds the move mode text and rate of a level-control move command, and prints both on one line.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XMove
    {
        // Public Properties

        [JsonProperty("Rate")]
        public int Rate { get; set; }


        [JsonProperty("MoveMode")]
        public string MoveMode { get; set; }

        // Methods

        public override string ToString()
        {
            // A null MoveMode prints as empty, e.g. Rate 10 gives "MoveMode = , Rate = 10".
            return $"MoveMode = {MoveMode}, Rate = {Rate}";
        }
    }
}
