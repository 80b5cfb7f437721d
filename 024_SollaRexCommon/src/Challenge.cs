/*
 * Holds a user's answer to a two-factor challenge: a PIN or an acknowledgement.
 */
using Newtonsoft.Json;

namespace SollaRex.Common
{
    public class Challenge
    {
        [JsonProperty("pin")]
        public string PIN { get; set; }
        [JsonProperty("ack")]
        public bool? Ack { get; set; }
    }
}
