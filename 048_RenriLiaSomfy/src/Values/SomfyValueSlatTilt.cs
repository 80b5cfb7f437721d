/*
 * Provides two tilt actions that pass both integer arguments unchanged to the device's positive or
 * negative tilt command, waiting synchronously for each call. No tilt state is read back, so
 * UpdateValues does nothing.
 */
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "Slat.svg")]
public class SomfyValueSlatTilt : SomfyValueBase
{
    private const string TiltPositiveCommandName = "tiltPositive";
    private const string TiltNegativeCommandName = "tiltNegative";

    public override string ValueName => "SlatTilt";

    public SomfyValueSlatTilt()
    {
    }

    public SomfyValueSlatTilt(SerializationInfo info, StreamingContext ctxt)
        : base(info, ctxt)
    {
    }

    [NodeFunction(DisplayName = "Tilt Positive")]
    public void TiltPositive(int p1, int p2)
    {
        SomfyDevice?.DeviceExecuteAsync(TiltPositiveCommandName, p1, p2).GetAwaiter().GetResult();
    }

    [NodeFunction(DisplayName = "Tilt Negative")]
    public void TiltNegative(int p1, int p2)
    {
        SomfyDevice?.DeviceExecuteAsync(TiltNegativeCommandName, p1, p2).GetAwaiter().GetResult();
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
    }

    public static bool IsSupported(SomfyDevice device)
    {
        // Either tilt command alone is enough to create this value. Comparing with true turns a
        // null definition or command list into false.
        return device.Definition?.Commands?.Any(x =>
            x.CommandName == TiltPositiveCommandName ||
            x.CommandName == TiltNegativeCommandName) == true;
    }
}
