/*
 * Builds the EXECUTE reply: a payload with an optional error code and a list of per-command
 * results. Each result lists device ids, status, states and, when authentication is needed, a
 * challengeNeeded object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common
{
    public class ResponseExecuteCommand
    {
        public ResponseExecuteCommand()
        {
            // A new result starts with an empty id list and no states, error or challenge. Status
            // also starts null.
            Ids = new List<string>();
            States = null;
            ErrorCode = null;
            ChallengeNeeded = null;
        }

        /// <summary>
        /// Marks the result as needing a challenge of the given type. It replaces any earlier error
        /// code and challenge.
        /// </summary>
        public void AuthRequired(string type)
        {
            ErrorCode = "challengeNeeded";
            ChallengeNeeded = new ChallengeNeeded();
            ChallengeNeeded.Type = type;
        }

        [JsonProperty("ids")]
        public List<string> Ids { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("states")]
        public JObject States { get; set; }
        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }
        [JsonProperty("challengeNeeded")]
        public ChallengeNeeded ChallengeNeeded { get; set; }
    }

    public class ResponseExecutePayload
    {
        public ResponseExecutePayload() 
        {
            Commands = new List<ResponseExecuteCommand>();
        }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }

        [JsonProperty("commands")]
        public List<ResponseExecuteCommand> Commands { get; set; }
    }
}
