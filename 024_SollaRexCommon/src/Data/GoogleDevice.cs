using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BOSCommon.Helpers;
using SollaRex.Common.Enums;

namespace SollaRex.Common.Data
{
    /// <summary>
    /// A device as Google sees it: listed with its type, traits and attributes in a SYNC answer, and named
    /// by its id (with the custom data given at SYNC) in QUERY and EXECUTE requests. The custom data carry
    /// the controller's access ID and the device group, so that the cloud can pass requests back to them.
    /// </summary>
    public class GoogleDevice
    {
        public GoogleDevice()
        {
            Traits = new List<string>();
        }

        public GoogleDevice(string id, DeviceTypes type, string name, string accessId, string groupName)
            : this()
        {
            Id = id;
            Type = type.GetEnumDescription();
            Name = new GoogleDeviceName { Name = name };
            WillReportState = true;
            CustomData = new GoogleDeviceCustomData { AccessId = accessId, GroupName = groupName };
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("traits")]
        public List<string> Traits { get; set; }

        [JsonProperty("name")]
        public GoogleDeviceName Name { get; set; }

        [JsonProperty("willReportState")]
        public bool WillReportState { get; set; }

        [JsonProperty("notificationSupportedByAgent")]
        public bool NotificationSupportedByAgent { get; set; }

        [JsonProperty("attributes")]
        public JObject Attributes { get; set; }

        [JsonProperty("customData")]
        public GoogleDeviceCustomData CustomData { get; set; }

        public void AddTrait(string trait)
        {
            Traits.Add(trait);
        }

        public void AddAttribute(string name, JToken value)
        {
            Attributes[name] = value;
        }
    }

    public class GoogleDeviceName
    {
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    public class GoogleDeviceCustomData
    {
        [JsonProperty("accessId")]
        public string AccessId { get; set; }

        [JsonProperty("groupName")]
        public string GroupName { get; set; }
    }
}
