/*
 * Maps the JSON fields "pid" (unsigned 64-bit) and "ttl" (unsigned 32-bit) onto properties.
 */
using Newtonsoft.Json;

namespace ZalraNor.HAP;

public class PrepareRequest
{
    [JsonProperty(PropertyName = "pid")]
    public ulong PID { get; set; }

    [JsonProperty(PropertyName = "ttl")]
    public uint TTL { get; set; }
}
