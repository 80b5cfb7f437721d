/*
 * Presence reported by a sensor (core:OccupancyState, "personInside" or "noPersonInside"); read only.
 */
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "DeviceBoolean.svg")]
public class SomfyValueOccupancy : SomfyValueBase
{
    private const string OccupancyStateName = "core:OccupancyState";
    private const string OccupiedValue = "personInside";
    private bool _occupied;

    public override string ValueName => "Occupancy";

    public SomfyValueOccupancy()
    {
    }

    public SomfyValueOccupancy(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    [NodeValue(ReadOnly = true, DisplayName = "Occupied")]
    public bool Occupied
    {
        get => _occupied;
        set
        {
            _occupied = value;
            OnPropertyChanged(nameof(Occupied));
        }
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
        var value = states.SingleOrDefault(x => x.Name == OccupancyStateName)?.Value?.ToString();
        if (!string.IsNullOrEmpty(value)) Occupied = value == OccupiedValue;
    }

    public static bool IsSupported(SomfyDevice device)
    {
        return device.States?.Any(x => x.Name == OccupancyStateName) == true;
    }
}
