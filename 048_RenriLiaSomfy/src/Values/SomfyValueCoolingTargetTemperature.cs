/*
 * Exposes a device's cooling target temperature in °C as a double node value kept in step both
 * ways: setting Temperature sends setCoolingTargetTemperature to the parent device, and
 * UpdateValues copies the reported core:CoolingTargetTemperatureState into the field. IsSupported
 * requires both the command in the device definition and the state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using RenriLia.Somfy.Values;

namespace RenriLia.Somfy.Values
{
    [Serializable]
    [NodeInfo(Icon = "DeviceThermostat.svg")]
    public class SomfyValueCoolingTargetTemperature : SomfyValueBase
    {
        private const string CoolingTargetTemperatureStateName = "core:CoolingTargetTemperatureState";
        private const string SetCoolingTargetTemperatureCommandName = "setCoolingTargetTemperature";
        private double _temperature;

        public SomfyValueCoolingTargetTemperature()
        {
        }

        public SomfyValueCoolingTargetTemperature(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public override string ValueName => "CoolingTargetTemperature";

        [NodeValue(Description = "Cooling target temperature.", Template = "Temperature Setpoint [°C]", Unit = "°C")]
        public double Temperature
        {
            get { return _temperature; }
            set
            {
                _temperature = value;
                OnPropertyChanged(nameof(Temperature));
                // Runs synchronously and only when a SomfyBOSDevice parent is found; the field and
                // change notification are updated first either way.
                SomfyDevice?.DeviceExecuteAsync(SetCoolingTargetTemperatureCommandName, _temperature).GetAwaiter().GetResult();
            }
        }

        public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
        {
            var state = states.SingleOrDefault(x => x.Name == CoolingTargetTemperatureStateName);
            // Invariant culture makes "21.5" parse as 21.5 whatever the local decimal separator; a
            // null or unparsable value keeps the old temperature.
            if (state?.Value != null && double.TryParse(state.Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
            {
                // Writing the field rather than the property avoids sending the reported value
                // back to the device as a command.
                _temperature = result;
                Host.ForcePropertyChange(nameof(Temperature));
            }
        }

        public static bool IsSupported(SomfyDevice device)
        {
            var hasSetCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == SetCoolingTargetTemperatureCommandName) != null;
            var hasState = device.States?.FirstOrDefault(x => x.Name == CoolingTargetTemperatureStateName) != null;
            return hasSetCommand && hasState;
        }
    }
}
