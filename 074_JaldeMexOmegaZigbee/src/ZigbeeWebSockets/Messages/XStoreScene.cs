/*
 * Holds the group and scene numbers of a store-scene command read from JSON, and prints them as
 * one line.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XStoreScene
    {
        // Public Properties

        [JsonProperty("SceneId")]
        public int SceneId { get; set; }

        [JsonProperty("GroupId")]
        public int GroupId { get; set; }

        // Methods

        public override string ToString()
        {
            // Group comes first, so GroupId 2 and SceneId 5 print as "GroupId = 2, SceneId = 5".
            return $"GroupId = {GroupId}, SceneId = {SceneId}";
        }
    }
}
