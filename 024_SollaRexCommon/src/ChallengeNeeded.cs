/*
 * Names the kind of challenge Google should ask the user for.
 */
using Newtonsoft.Json;

namespace SollaRex.Common
{
    public class ChallengeNeeded
    {
        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
