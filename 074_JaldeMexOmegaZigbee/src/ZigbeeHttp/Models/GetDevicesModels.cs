/*
 * Reply of the gateway's common-list action: the devices with their addresses, names and models,
 * and the tags set on them. The names follow the gateway's JSON keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp.Models
{
    public class GetDevicesRoot
    {
        [JsonProperty("data")]
        public GetDevicesData Data { get; set; }

        [JsonProperty("success")]
        public bool Success { get; set; }
    }

    public class GetDevicesData
    {
        [JsonProperty("devices")]
        public List<GetDevicesDevice> Devices { get; set; } = new List<GetDevicesDevice>();

        [JsonProperty("tags")]
        public List<GetDevicesTag> Tags { get; set; } = new List<GetDevicesTag>();

        /// <summary>
        /// Gateway time, in seconds since 1970.
        /// </summary>
        [JsonProperty("time")]
        public long Time { get; set; }
    }

    public class GetDevicesDevice
    {
        [JsonProperty("ieeeaddr")]
        public string IeeeAddress { get; set; }

        [JsonProperty("nwkaddr")]
        public int NetworkAddress { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("manufacturer")]
        public string Manufacturer { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        [JsonProperty("linkquality")]
        public int LinkQuality { get; set; }

        [JsonProperty("leave")]
        public int Leave { get; set; }

        [JsonProperty("firmwareversion")]
        public string FirmwareVersion { get; set; }

        [JsonProperty("updatetime")]
        public long UpdateTime { get; set; }

        /// <summary>
        /// JSON text of the group addresses mapped to the device's attributes.
        /// </summary>
        [JsonProperty("mapping")]
        public string Mapping { get; set; }

        /// <summary>
        /// JSON text of the device's attribute values.
        /// </summary>
        [JsonProperty("attributes")]
        public string Attributes { get; set; }

        /// <summary>
        /// JSON text of the device's endpoints and clusters.
        /// </summary>
        [JsonProperty("eps")]
        public string Endpoints { get; set; }
    }

    public class GetDevicesTag
    {
        [JsonProperty("tag")]
        public string Tag { get; set; }

        [JsonProperty("device_ieeeaddr")]
        public string DeviceIeeeAddress { get; set; }
    }
}
