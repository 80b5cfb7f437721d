/*
 * Payload of a QUERY reply: device states keyed by device id, plus an optional error code.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SollaRex.Common
{
    public class ResponseQueryPayload
    {
        public ResponseQueryPayload()
        {
            Devices = new Dictionary<string, object>();
        }

        [JsonProperty("errorCode")]
        public string ErrorCode { get; set; }
        [JsonProperty("devices")]
        public Dictionary<string, object> Devices { get; set; }

        public void AddDeviceState(string deviceId,
                                   object deviceState)
        {
            // Dictionary.Add throws ArgumentException for an id already present and
            // ArgumentNullException for a null id.
            Devices.Add(deviceId, deviceState);
        }
    }
}
