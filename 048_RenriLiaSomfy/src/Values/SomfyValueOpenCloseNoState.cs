/*
 * Open, close and stop functions for a device that reports no open/closed state. SomfyValueOpenClose
 * builds on it and adds the state.
 */
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "DeviceBoolean.svg")]
public class SomfyValueOpenCloseNoState : SomfyValueBase
{
    protected const string OpenCommandName = "open";
    protected const string CloseCommandName = "close";
    protected const string StopCommandName = "stop";
    private const string OpenClosedStateName = "core:OpenClosedState";

    public override string ValueName => "OpenCloseFunction";

    public SomfyValueOpenCloseNoState()
    {
    }

    public SomfyValueOpenCloseNoState(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    [NodeFunction]
    public void Open()
    {
        SomfyDevice?.DeviceExecuteAsync(OpenCommandName, null).GetAwaiter().GetResult();
    }

    [NodeFunction]
    public void Close()
    {
        SomfyDevice?.DeviceExecuteAsync(CloseCommandName, null).GetAwaiter().GetResult();
    }

    [NodeFunction]
    public void Stop()
    {
        SomfyDevice?.DeviceExecuteAsync(StopCommandName, null).GetAwaiter().GetResult();
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
    }

    public static bool IsSupported(SomfyDevice device)
    {
        var commands = device.Definition?.Commands;
        var hasCommands = commands != null && new[] { OpenCommandName, CloseCommandName, StopCommandName }
            .All(name => commands.Any(x => x.CommandName == name));
        var hasState = device.States?.Any(x => x.Name == OpenClosedStateName) == true;
        return hasCommands && !hasState;
    }
}
