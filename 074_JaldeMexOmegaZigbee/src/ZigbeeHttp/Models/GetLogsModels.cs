/*
 * Reply of the logs action: the text of the gateway's current log file and of the previous one
 * (null when there is none), and one parsed log entry with its continuation lines.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp.Models
{
    public class GetLogsRoot
    {
        [JsonProperty("data")]
        public GetLogsData Data { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }

    public class GetLogsData
    {
        [JsonProperty("current")]
        public string Current { get; set; }

        [JsonProperty("previous")]
        public string Previous { get; set; }
    }

    public class LogEntry
    {
        public DateTime DateTime { get; set; }

        public List<string> Messages { get; } = new List<string>();
    }
}
