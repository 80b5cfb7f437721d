/*
 * Binds the JSON of a Google Smart Home request: a request id and a list of inputs, each with an
 * intent and a raw payload. RequestPayloadCommands and RequestPayloadDevices describe payloads
 * that hold commands or device lists.
 */
using System.Collections.Generic;
using SollaRex.Common.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SollaRex.Common
{
    public class Request
    {
        [JsonProperty("requestId")]
        public string RequestId { get; set; }

        [JsonProperty("inputs")]
        public List<RequestInput> Inputs { get; set; }

        /// <summary>
        /// These two have no JsonProperty, so they bind by property name.
        /// GoogleSmartHome.ProcessRequest uses GroupName to pick the Devices node.
        /// </summary>
        public string GroupName { get; set; }

        public string Email { get; set; }
    }

    public class RequestCommand
    {
        [JsonProperty("devices")]
        public List<GoogleDevice> Devices { get; set; }

        [JsonProperty("execution")]
        public List<RequestExecution> Execution { get; set; }
    }

    public class RequestExecution
    {
        [JsonProperty("command")]
        public string Command { get; set; }

        [JsonProperty("params")]
        public JObject Params { get; set; }

        /// <summary>
        /// Null when no challenge answer was sent. With two-factor auth on,
        /// TraitBase.ExecuteCommand then asks for one.
        /// </summary>
        [JsonProperty("challenge")]
        public Challenge Challenge { get; set; }
    }

    public class RequestInput
    {
        [JsonProperty("intent")]
        public string Intent { get; set; }

        [JsonProperty("payload")]
        public JObject Payload { get; set; }
    }

    public class RequestPayloadCommands
    {
        [JsonProperty("commands")]
        public List<RequestCommand> Commands { get; set; }
    }

    public class RequestPayloadDevices
    {
        [JsonProperty("devices")]
        public List<GoogleDevice> Devices { get; set; }
    }
}
