/*
 * Gives devices that support up, down and stop three matching actions. Each sends its command with
 * a null argument and waits synchronously for the device call. Position is not tracked, so
 * incoming states are ignored, and with no device attached the actions do nothing.
 */
using BOSCommon.Node;
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "Sort.svg")]
public class SomfyValueUpDown : SomfyValueBase
{
    private const string UpCommandName = "up";
    private const string DownCommandName = "down";
    private const string StopCommandName = "stop";

    public override string ValueName => "UpDown";

    public SomfyValueUpDown()
    {
    }

    public SomfyValueUpDown(SerializationInfo info, StreamingContext ctxt)
        : base(info, ctxt)
    {
    }

    [NodeFunction]
    public void Up()
    {
        // A failure from the device call surfaces to the caller here, because the task is awaited
        // synchronously.
        SomfyDevice?.DeviceExecuteAsync(UpCommandName, null).GetAwaiter().GetResult();
    }

    [NodeFunction]
    public void Down()
    {
        SomfyDevice?.DeviceExecuteAsync(DownCommandName, null).GetAwaiter().GetResult();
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
        var upCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == UpCommandName);
        var downCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == DownCommandName);
        var stopCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == StopCommandName);

        // All three commands are required. A device that offers up and down but not stop does not
        // get this value.
        return upCommand is not null && downCommand is not null && stopCommand is not null;
    }
}
