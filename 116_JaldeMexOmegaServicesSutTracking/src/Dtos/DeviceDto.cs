/*
 * Sets the short JSON names a device entry gets inside a project record: reference, manufacturer
 * and status.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.Services.SutTracking.Dtos
{
    internal class DeviceDto
    {
        [JsonProperty("reference")]
        public string DeviceReference { get; set; }

        [JsonProperty("manufacturer")]
        public string DeviceManufacturer { get; set; }

        [JsonProperty("status")]
        public string DeviceStatus { get; set; }
    }
}
