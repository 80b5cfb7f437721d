/*
 * Keeps an open/closed flag for a device and raises a property-changed notification each time it
 * is set. UpdateValues refreshes the flag from the state array the device sends, matching the
 * open/closed state by name. IsSupported decides whether a device qualifies; the close and stop
 * command names it checks are inherited.
 */
using System;
using System.Linq;
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;

namespace RenriLia.Somfy.Values;

[NodeInfo(Icon = "DeviceBoolean.svg")]
[Serializable]
public class SomfyValueOpenClose : SomfyValueOpenCloseNoState
{
    private const string OpenClosedStateName = "core:OpenClosedState";
    private const string OpenStateValue = "open";

    public override string ValueName => "OpenClose";

    public SomfyValueOpenClose()
    {
    }

    public SomfyValueOpenClose(System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext ctxt)
        : base(info, ctxt)
    {
    }

    private bool openValue;

    [NodeValue(ReadOnly = true, DisplayName = "Open")]
    public bool OpenValue
    {
        get => openValue;
        set
        {
            openValue = value;
            // The notification fires on every set, even when the value is unchanged.
            OnPropertyChanged(nameof(OpenValue));
        }
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
        // Throws if two states share this name; if none matches, state is null.
        var state = states.SingleOrDefault(x => x.Name == OpenClosedStateName);
        var valueString = state?.Value?.ToString();

        // A missing or empty value keeps the previous flag instead of resetting it to closed.
        if (!string.IsNullOrEmpty(valueString))
        {
            // The comparison is case-sensitive, so any other text, such as "closed" or "Open",
            // gives false.
            OpenValue = valueString == OpenStateValue;
        }
    }

    public static bool IsSupported(SomfyDevice device)
    {
        // A null Definition or Commands list makes this null, so the device is reported
        // unsupported.
        var openCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == "open");
        var closeCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == CloseCommandName);
        var stopCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == StopCommandName);
        var state = device.States?.FirstOrDefault(x => x.Name == OpenClosedStateName);

        return openCommand != null && closeCommand != null && stopCommand != null && state != null;
    }
}
