/*
 * Holds the zone type and manufacturer code that a device sends when it asks to enrol.
 */
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages
{
    public class XEnrollRequest
    {
        // Public Properties

        [JsonProperty("ZoneType")]
        public int ZoneType { get; set; }

        [JsonProperty("ManufacturerCode")]
        public int ManufacturerCode { get; set; }
    }
}
