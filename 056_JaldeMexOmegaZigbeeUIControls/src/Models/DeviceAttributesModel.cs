/*
 * The live attribute values of one device as the gateway reports them: the switch action of each
 * rocker (slot 1 for the device itself, 21 to 24 for the rockers of a four-button switch) and the
 * sensor readings. The device list starts them from the attributes text the gateway lists and
 * updates them from each message the device sends.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;

namespace JaldeMex.Omega.Zigbee.UI.Models
{
    public class DeviceAttributesModel : NotifyPropertyChangedBase
    {
        private string _temperature;
        private string _humidity;
        private bool? _detection;
        private bool? _batteryLow;
        private bool? _tamper;
        private bool? _onOff;

        public Dictionary<int, SwitchActions> SwitchAction { get; } = new Dictionary<int, SwitchActions>();

        public string Temperature { get => _temperature; set => RaiseAndSetIfChanged(ref _temperature, value); }

        public string Humidity { get => _humidity; set => RaiseAndSetIfChanged(ref _humidity, value); }

        public bool? Detection { get => _detection; set => RaiseAndSetIfChanged(ref _detection, value); }

        public bool? BatteryLow { get => _batteryLow; set => RaiseAndSetIfChanged(ref _batteryLow, value); }

        public bool? Tamper { get => _tamper; set => RaiseAndSetIfChanged(ref _tamper, value); }

        public bool? OnOff { get => _onOff; set => RaiseAndSetIfChanged(ref _onOff, value); }

        /// <summary>
        /// Reads the attributes text of the device list (a JSON object); keys it does not know and
        /// text that is no object leave the values as they are.
        /// </summary>
        public void UpdateFromJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return;

            JObject attributes;
            try
            {
                attributes = JToken.Parse(json) as JObject;
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return;
            }

            if (attributes == null)
                return;

            foreach (var property in attributes.Properties())
            {
                if (property.Name == "switchaction" && property.Value.Type == JTokenType.Integer)
                {
                    SwitchAction[1] = (SwitchActions)(int)property.Value;
                }
                else if (property.Name.StartsWith("switchaction_") && property.Value.Type == JTokenType.Integer
                         && int.TryParse(property.Name.Substring("switchaction_".Length), out var slot))
                {
                    SwitchAction[slot] = (SwitchActions)(int)property.Value;
                }
            }

            Update(attributes.ToObject<XMessageAttributes>());
        }

        /// <summary>
        /// Takes the readings a device message carries; a reading the message leaves out keeps its
        /// last value.
        /// </summary>
        public void UpdateFromMesssage(XMessage message)
        {
            Update(message?.Attributes);
        }

        private void Update(XMessageAttributes attributes)
        {
            if (attributes == null)
                return;

            Temperature = attributes.Temperature ?? Temperature;
            Humidity = attributes.Humidity ?? Humidity;
            Detection = attributes.Detection ?? Detection;
            BatteryLow = attributes.BatteryLow ?? BatteryLow;
            Tamper = attributes.Tamper ?? Tamper;
            OnOff = attributes.OnOff ?? OnOff;
        }
    }
}
