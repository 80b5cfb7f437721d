/*
 * Holds the group and scene numbers of a recall-scene command read from JSON, and prints them as
 * one line.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XRecallScene
    {
        // Public Properties

        [JsonProperty("SceneId")]
        public int SceneId { get; set; }

        [JsonProperty("GroupId")]
        public int GroupId { get; set; }

        // Methods

        public override string ToString()
        {
            // Group comes first, so GroupId 3 and SceneId 1 print as "GroupId = 3, SceneId = 1".
            return $"GroupId = {GroupId}, SceneId = {SceneId}";
        }
    }
}
