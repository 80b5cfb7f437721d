/*
 * Provides On and Off actions for devices that accept on and off commands but report no on/off
 * state. The value has nothing to display, so UpdateValues ignores incoming states. Each action
 * sends its command with a null argument and blocks until the call completes.
 */
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "DeviceBoolean.svg")]
public class SomfyValueStatelessOnOff : SomfyValueBase
{
    private const string OnOffStateName = "core:OnOffState";
    private const string OnCommandName = "on";
    private const string OffCommandName = "off";

    public override string ValueName => "OnOffFunction";

    public SomfyValueStatelessOnOff()
    {
    }

    public SomfyValueStatelessOnOff(SerializationInfo info, StreamingContext ctxt)
        : base(info, ctxt)
    {
    }

    [NodeFunction]
    public void On()
    {
        SomfyDevice?.DeviceExecuteAsync(OnCommandName, null).GetAwaiter().GetResult();
    }

    [NodeFunction]
    public void Off()
    {
        SomfyDevice?.DeviceExecuteAsync(OffCommandName, null).GetAwaiter().GetResult();
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
    }

    public static bool IsSupported(SomfyDevice device)
    {
        var onCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == OnCommandName);
        var offCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == OffCommandName);
        var onOffStateOrAttribute = device.States?.FirstOrDefault(x => x.Name == OnOffStateName);

        // The on/off state must be absent, so a device that reports it is rejected here even when
        // both commands are present.
        return onCommand is not null && offCommand is not null && onOffStateOrAttribute is null;
    }
}
