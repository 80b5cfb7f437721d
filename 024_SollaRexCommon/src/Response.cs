/*
 * Generic reply envelope that pairs a request id with a raw JSON payload.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common
{
    public class Response
    {
        public Response()
        { }

        public Response(string requestId, JObject payload)
        {
            RequestId = requestId;
            Payload = payload;
        }

        /// <summary>
        /// Get-only, so only the two-argument constructor can set it.
        /// </summary>
        [JsonProperty("requestId")]
        public string RequestId { get; }

        [JsonProperty("payload")]
        public JObject Payload { get; set; }
    }
}
