/*
 * Exposes a device's heating target temperature in °C as a double node value kept in step both
 * ways: setting Temperature sends setHeatingTargetTemperature to the parent device, and
 * UpdateValues copies the reported core:HeatingTargetTemperatureState into the field. IsSupported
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
    public class SomfyValueHeatingTargetTemperature : SomfyValueBase
    {
        private const string HeatingTargetTemperatureStateName = "core:HeatingTargetTemperatureState";
        private const string SetHeatingTargetTemperatureCommandName = "setHeatingTargetTemperature";
        private double _temperature;

        public SomfyValueHeatingTargetTemperature()
        {
        }

        public SomfyValueHeatingTargetTemperature(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public override string ValueName => "HeatingTargetTemperature";

        [NodeValue(Description = "Heating target temperature.", Template = "Temperature Setpoint [°C]", Unit = "°C")]
        public double Temperature
        {
            get { return _temperature; }
            set
            {
                _temperature = value;
                OnPropertyChanged(nameof(Temperature));
                // Blocks the caller until the command finishes; with no SomfyBOSDevice parent only
                // the field and notification change.
                SomfyDevice?.DeviceExecuteAsync(SetHeatingTargetTemperatureCommandName, _temperature).GetAwaiter().GetResult();
            }
        }

        public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
        {
            var state = states.SingleOrDefault(x => x.Name == HeatingTargetTemperatureStateName);
            // Parsed with invariant culture, so "19.5" gives 19.5 on any locale; a missing, null
            // or unparsable state leaves the temperature as it was, and duplicate matching states
            // make SingleOrDefault throw.
            if (state?.Value != null && double.TryParse(state.Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
            {
                // Bypasses the setter so a reported value is not sent back as a command.
                _temperature = result;
                Host.ForcePropertyChange(nameof(Temperature));
            }
        }

        public static bool IsSupported(SomfyDevice device)
        {
            // A null Definition, Commands or States makes the matching check false instead of
            // throwing.
            var hasSetCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == SetHeatingTargetTemperatureCommandName) != null;
            var hasState = device.States?.FirstOrDefault(x => x.Name == HeatingTargetTemperatureStateName) != null;
            return hasSetCommand && hasState;
        }
    }
}
