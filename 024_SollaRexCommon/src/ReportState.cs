/*
 * Shapes a Report State message: request, event and agent ids, plus payload.devices holding states
 * and notifications in string-keyed dictionaries. Each constructor pre-creates the next level, so
 * a new ReportState already has Payload.Devices. That lets a caller assign States or Notifications
 * straight away. Both dictionaries stay null until they are assigned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SollaRex.Common
{
    public class ReportState
    {
        public ReportState()
        {
            Payload = new ReportStatePayload();
        }

        [JsonProperty("requestId")]
        public string RequestId { get; set; }
        [JsonProperty("eventId")]
        public string EventId { get; set; }
        [JsonProperty("agentUserId")]
        public string AgentUserId { get; set; }
        [JsonProperty("payload")]
        public ReportStatePayload Payload { get; set; }
    }

    public class ReportStateDevices
    {
        public ReportStateDevices()
        {
        }

        [JsonProperty("states")]
        public Dictionary<string, object> States { get; set; }
        [JsonProperty("notifications")]
        public Dictionary<string, object> Notifications { get; set; }
    }

    public class ReportStatePayload
    {
        public ReportStatePayload()
        {
            Devices = new ReportStateDevices();
        }

        [JsonProperty("devices")]
        public ReportStateDevices Devices { get; set; }
    }
}
