/*
 * An on/off switch with state: the value follows core:OnOffState, and setting it sends on or off.
 * SomfyValueStatelessOnOff covers the devices with the commands but without the state.
 */
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "DeviceBoolean.svg")]
public class SomfyValueOnOff : SomfyValueBase
{
    private const string OnOffStateName = "core:OnOffState";
    private const string OnCommandName = "on";
    private const string OffCommandName = "off";
    private bool _on;

    public override string ValueName => "OnOff";

    public SomfyValueOnOff()
    {
    }

    public SomfyValueOnOff(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    [NodeValue(DisplayName = "On")]
    public bool OnOff
    {
        get => _on;
        set
        {
            _on = value;
            OnPropertyChanged(nameof(OnOff));
            SomfyDevice?.DeviceExecuteAsync(_on ? OnCommandName : OffCommandName, null).GetAwaiter().GetResult();
        }
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
        var value = states.SingleOrDefault(x => x.Name == OnOffStateName)?.Value?.ToString();
        if (string.IsNullOrEmpty(value)) return;
        _on = value == "on";
        Host.ForcePropertyChange(nameof(OnOff));
    }

    public static bool IsSupported(SomfyDevice device)
    {
        var onCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == OnCommandName);
        var offCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == OffCommandName);
        var state = device.States?.FirstOrDefault(x => x.Name == OnOffStateName);
        return onCommand is not null && offCommand is not null && state is not null;
    }
}
