/*
 * Serializes a single integer count under the JSON key unclassified.
 */
using Newtonsoft.Json;

namespace SollaRex.Common.Attributes
{
    public class DetectionObject
    {
        [JsonProperty("unclassified")]
        public int Unclassified { get; set; }
    }
}
