/*
 * Payload of a SYNC reply: the agent user id and the list of device descriptions, with an optional
 * error code.
 */
using System.Collections.Generic;
using SollaRex.Common.Data;
using Newtonsoft.Json;

namespace SollaRex.Common
{
    public class ResponseSyncPayload
    {
        public ResponseSyncPayload()
        { }

        /// <summary>
        /// Stores the given list itself, so later changes to that list show up in the payload.
        /// </summary>
        public ResponseSyncPayload(string agentId, List<GoogleDevice> list)
        {
            AgentUserId = agentId;
            Devices = list;
        }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }
        [JsonProperty("agentUserId")]
        public string AgentUserId { get; set; }
        [JsonProperty("devices")]
        public List<GoogleDevice> Devices { get; set; }
    }
}
