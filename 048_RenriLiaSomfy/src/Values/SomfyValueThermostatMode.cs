/*
 * Maps a thermostat's modes onto a BOSEnum whose index selects the mode name sent to the device.
 * The mode list arrives as a JSON string array, either from the available-modes state or from the
 * supported-modes attribute. ApplySupportedModes rebuilds _apiModes and the enum entries together,
 * so index i means the same mode in both. Until a list has arrived, every set is refused.
 */
using BOSCommon.Node.Attributes;
using BOSCommon.ValueTypes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.Json;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "DeviceMode.svg")]
public class SomfyValueThermostatMode : SomfyValueBase
{
    private const string AvailableModesStateName = "core:AvailableModesState";
    private const string SupportedModesAttributeName = "core:SupportedModes";
    private const string ThermostatModeStateName = "zigbee:ThermostatModeState";
    private const string SetThermostatModeCommandName = "setThermostatMode";

    private List<string> _apiModes = [];
    private readonly BOSEnum _mode = new();

    public override string ValueName => "ThermostatMode";

    public SomfyValueThermostatMode()
    {
    }

    public SomfyValueThermostatMode(SerializationInfo info, StreamingContext ctxt)
        : base(info, ctxt)
    {
    }

    [NodeValue(Description = "Current thermostat operating mode.")]
    public BOSEnum Mode
    {
        get => _mode;
        set
        {
            // The index must fall inside the API list and match an enum entry. A request for 5
            // when three modes exist is dropped, but the property change below is still raised
            // with the unchanged mode.
            if (value.Mode >= 0 &&
                value.Mode < _apiModes.Count &&
                _mode.StatusValues.Any(x => x.Value == value.Mode))
            {
                _mode.Mode = value.Mode;
                SomfyDevice?.DeviceExecuteAsync(SetThermostatModeCommandName, _apiModes[_mode.Mode]).GetAwaiter().GetResult();
            }

            OnPropertyChanged(nameof(Mode));
        }
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
        var availableModesStateOrAttribute = states.FirstOrDefault(x => x.Name == AvailableModesStateName);
        if (availableModesStateOrAttribute?.Value is not null)
        {
            ApplySupportedModes(availableModesStateOrAttribute.Value);
        }

        var modeStateOrAttribute = states
            .SingleOrDefault(x => x.Name == ThermostatModeStateName);
        var mode = modeStateOrAttribute?.Value?.ToString();

        if (string.IsNullOrEmpty(mode))
        {
            return;
        }

        // A reported mode name that is not in the current list, for example one seen before any
        // list is known, is ignored and the previous index is kept.
        var index = _apiModes.IndexOf(mode);
        if (index < 0)
        {
            return;
        }

        _mode.Mode = index;
        Host.ForcePropertyChange(nameof(Mode));
    }

    public override void UpdateValuesFromAttributes(SomfyDeviceStateOrAttribute[] attributes)
    {
        var supportedModesAttribute = attributes
            .FirstOrDefault(x => x.Name == SupportedModesAttributeName);

        if (supportedModesAttribute?.Value is not null)
        {
            ApplySupportedModes(supportedModesAttribute.Value);
        }
    }

    private void ApplySupportedModes(object modesValue)
    {
        var modes = GetApiModes(modesValue);
        if (modes.Count == 0)
        {
            return;
        }

        // The rebuild is skipped when both the stored list and the enum texts already equal the
        // new list, so repeated state updates do not reset the enum.
        if (_apiModes.SequenceEqual(modes) &&
            _mode.StatusValues.Select(x => x.Text).SequenceEqual(modes))
        {
            return;
        }

        // The current selection is remembered by name before the rebuild. If the name is still in
        // the new list, its new index is used; otherwise the selection falls back to index 0.
        // Example: with cool selected at index 1 of [heat, cool], a new list [off, heat, cool]
        // selects index 2.
        var currentMode = _mode.Mode >= 0 && _mode.Mode < _apiModes.Count
            ? _apiModes[_mode.Mode]
            : null;

        _apiModes = modes;
        _mode.CreateFromList(modes);

        var index = currentMode is null
            ? -1
            : _apiModes.IndexOf(currentMode);

        _mode.Mode = index >= 0 ? index : 0;
        Host.ForcePropertyChange(nameof(Mode));
    }

    private static List<string> GetApiModes(object modesValue)
    {
        var json = modesValue?.ToString();
        if (string.IsNullOrWhiteSpace(json))
        {
            return [];
        }

        // Malformed JSON produces an empty list instead of an exception. Blank entries are
        // dropped, so ["heat", "", "cool"] gives two modes.
        try
        {
            var apiModes = JsonSerializer.Deserialize<List<string>>(json) ?? [];
            var modes = new List<string>();
            modes.AddRange(apiModes.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x));
            return modes;
        }
        catch (JsonException)
        {
            return [];
        }
    }

    public static bool IsSupported(SomfyDevice device)
    {
        var setThermostatModeCommand = device.Definition?.Commands?.FirstOrDefault(x => x.CommandName == SetThermostatModeCommandName);
        var modeStateOrAttribute = device.States?.FirstOrDefault(x => x.Name == ThermostatModeStateName);
        var availableModesStateOrAttribute = device.States?.FirstOrDefault(x => x.Name == AvailableModesStateName);
        var supportedModesAttribute = device.Attributes?.FirstOrDefault(x => x.Name == SupportedModesAttributeName);
        // At least one of the two sources must already hold a non-empty mode list; otherwise no
        // mode could ever be set.
        var hasModes = GetApiModes(availableModesStateOrAttribute?.Value).Count > 0 ||
                       GetApiModes(supportedModesAttribute?.Value).Count > 0;

        return setThermostatModeCommand is not null && modeStateOrAttribute is not null && hasModes;
    }
}
