/*
 * The measured room temperature (core:TemperatureState); read only.
 */
using System.Globalization;
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "DeviceThermostat.svg")]
public class SomfyValueRoomTemperature : SomfyValueBase
{
    private const string TemperatureStateName = "core:TemperatureState";
    private double _temperature;

    public override string ValueName => "RoomTemperature";

    public SomfyValueRoomTemperature()
    {
    }

    public SomfyValueRoomTemperature(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    [NodeValue(ReadOnly = true, Description = "Room temperature.", Unit = "°C")]
    public double Temperature
    {
        get => _temperature;
        set
        {
            _temperature = value;
            OnPropertyChanged(nameof(Temperature));
        }
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
        var state = states.SingleOrDefault(x => x.Name == TemperatureStateName);
        if (state?.Value != null && double.TryParse(state.Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
            Temperature = result;
    }

    public static bool IsSupported(SomfyDevice device)
    {
        return device.States?.Any(x => x.Name == TemperatureStateName) == true;
    }
}
