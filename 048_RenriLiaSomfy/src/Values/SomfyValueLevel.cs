/*
 * A light level in percent: follows core:LightIntensityState, and setting it sends setIntensity.
 */
using BOSCommon.Node.Attributes;
using RenriLia.Somfy.Driver.JSONClasses;
using System.Linq;
using System.Runtime.Serialization;

namespace RenriLia.Somfy.Values;

[Serializable]
[NodeInfo(Icon = "DeviceInteger.svg")]
public class SomfyValueLevel : SomfyValueBase
{
    private const string LevelStateName = "core:LightIntensityState";
    private const string SetLevelCommandName = "setIntensity";
    private int _level;

    public override string ValueName => "Level";

    public SomfyValueLevel()
    {
    }

    public SomfyValueLevel(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
    {
    }

    [NodeValue(Unit = "%")]
    public int Level
    {
        get => _level;
        set
        {
            _level = value;
            OnPropertyChanged(nameof(Level));
            SomfyDevice?.DeviceExecuteAsync(SetLevelCommandName, _level).GetAwaiter().GetResult();
        }
    }

    public override void UpdateValues(SomfyDeviceStateOrAttribute[] states)
    {
        var state = states.SingleOrDefault(x => x.Name == LevelStateName);
        if (state?.Value != null && int.TryParse(state.Value.ToString(), out var level))
        {
            _level = level;
            Host.ForcePropertyChange(nameof(Level));
        }
    }

    public static bool IsSupported(SomfyDevice device)
    {
        var hasSetCommand = device.Definition?.Commands?.Any(x => x.CommandName == SetLevelCommandName) == true;
        var hasState = device.States?.Any(x => x.Name == LevelStateName) == true;
        return hasSetCommand && hasState;
    }
}
