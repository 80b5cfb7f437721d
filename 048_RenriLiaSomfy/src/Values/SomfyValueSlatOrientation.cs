/*
 * Exposes a device's slat orientation as a two-way integer node value. Setting Orientation stores
 * the number, raises a property change and blocks while the orientation command is sent to the
 * device. Incoming device states update the field directly and refresh the host without sending
 * anything back. IsSupported requires both the command and the orientation state.
 */
using BOSCommon.Node;
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "Slat.svg")]
public class SomfyValueSlatOrientation : SomfyValueBase
{
    private const string SlatOrientationStateName = "core:SlateOrientationState";
    private const string SetOrientationCommandName = "setOrientation";

    private int _orientation;

    public override string ValueName => "SlatOrientation";

    public SomfyValueSlatOrientation()
    {
    }

    public SomfyValueSlatOrientation(SerializationInfo info, StreamingContext ctxt)
        : base(info, ctxt)
    {
    }

    [NodeValue]
    public int Orientation
    {
        get => _orientation;
        set
        {
            _orientation = value;
            OnPropertyChanged(nameof(Orientation));

            // The call blocks by waiting on the task. With no device attached, the value is still
            // stored and announced, but nothing is sent.
            SomfyDevice?.DeviceExecuteAsync(SetOrientationCommandName, _orientation).GetAwaiter().GetResult();
        }
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
        // SingleOrDefault throws if the orientation name appears more than once. A missing value,
        // or one that does not parse as an integer (such as "abc"), leaves the last orientation
        // unchanged.
        var slatStateOrAttribute = states.SingleOrDefault(x => x.Name == SlatOrientationStateName);
        if (slatStateOrAttribute?.Value is not null && int.TryParse(slatStateOrAttribute.Value.ToString(), out var orientation))
        {
            _orientation = orientation;
            Host.ForcePropertyChange(nameof(Orientation));
        }
    }

    public static bool IsSupported(SomfyDevice device)
    {
        var setOrientationCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == SetOrientationCommandName);
        var slatStateOrAttribute = device.States?.FirstOrDefault(x => x.Name == SlatOrientationStateName);

        return setOrientationCommand is not null && slatStateOrAttribute is not null;
    }
}
