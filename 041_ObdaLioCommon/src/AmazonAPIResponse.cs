/*
 * Holds an OAuth token response, mapping its snake_case JSON names onto properties; ExpiresIn is a
 * non-nullable int, so an absent value reads as 0.
 */
using Newtonsoft.Json;

namespace ObdaLio.Common
{
    public class AmazonAPIResponse
    {
        [JsonProperty("access_token")]
        public string? AccessToken { get; set; }

        [JsonProperty("token_type")]
        public string? TokenType { get; set; }

        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty("refresh_token")]
        public string? RefreshToken { get; set; }
    }
}
