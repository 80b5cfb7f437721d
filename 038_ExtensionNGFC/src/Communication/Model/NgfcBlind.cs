/*
 * Decodes one blind channel's configuration from raw parameter read batches into typed values. The
 * constructor joins the batch payloads and walks the function's parameter definitions in index
 * order. Each definition whose hex index matches the next reported index consumes bytes and
 * becomes an NgfcBlindParameter keyed by its handle. The many read-only properties look these up
 * through GetParameter and cast the stored value. After decoding, the constructor builds 16 scene
 * records from per-scene handles, so those handles must all have been decoded or construction
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pellabex.Communication.Model;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Models;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Model.Parameters;
using Extension.NGFC.Model;
using Extension.NGFC.Model.Shutter;

namespace Extension.NGFC.Communication.Model
{
  public class NgfcBlind : IParameterModelBase<NgfcBlindParameter, NgfcBlindParameterHandle>
  {
    /// <summary>
    /// Filled only by the constructor, in decode order; GetParameter searches it linearly on every
    /// property read, since nothing is cached.
    /// </summary>
    private List<NgfcBlindParameter> _parameters { get; }

    /// <summary>
    /// Taken from the first batch alone; the other batches' channel indexes are not compared, and
    /// an empty list makes First throw.
    /// </summary>
    public ushort ChannelIndex { get; }

    // Scenes

    public List<BlindShutterScene> Scenes { get; }

    // Functions
    public bool IsFunctionScenesEnabled => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_SCENES).Value);

    /// <summary>
    /// Convert.ToBoolean turns any nonzero stored value into true and zero into false; the other
    /// flag properties follow the same rule.
    /// </summary>
    public bool IsFunctionSunProtectionEnabled => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_SUN_PROTECTION).Value);

    public bool IsFunctionHeatingCoolingEnabled => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_HEATING_COOLING).Value);
    public bool IsFunctionOverheatProtectionEnabled => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_OVERHEAT_PROTECTION).Value);

    public bool IsForcedOperationEnabled => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_FORCED_2BIT).Value);

    public bool IsSafety1Enabled => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_CHANNEL_ALARM_1).Value);

    public bool IsSafety2Enabled => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_CHANNEL_ALARM_2).Value);

    public bool IsTravelTimeDetectionEnabled => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_TRAVEL_TIME_DETECTION).Value);

    public bool IsWorkingPositionEnabled => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SLAT_WORKING_POSITON_ENABLED).Value);

    // Parameters
    public OperatingMode OperatingMode => (OperatingMode)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_OPERATION_MODE).Value;

    /// <summary>
    /// The Sun1 reaction reads the handle suffixed _0 and the Sun0 reaction reads _1; the two
    /// delays below pair the same way.
    /// </summary>
    public ReactionType GlareProtectionSun1Type => (ReactionType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_SUN_0).Value;

    public ReactionType GlareProtectionSun0Type => (ReactionType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_SUN_1).Value;

    public ushort GlareProtectionSun1Delay => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SP_SUN_DELAY_0).Value;

    public ushort GlareProtectionSun0Delay => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SP_SUN_DELAY_1).Value;

    /// <summary>
    /// Unlike the sun properties, the presence delays keep matching suffixes: 1 reads _1 and 0
    /// reads _0.
    /// </summary>
    public ushort DelayAtPresence1 => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_DELAY_PRESENCE_1).Value;

    public ushort DelayAtPresence0 => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_DELAY_PRESENCE_0).Value;

    public ReactionType HeatingSun1Type => (ReactionType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_HEATING_0).Value;

    public ReactionType CoolingSun1Type => (ReactionType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_COOLING_0).Value;

    public ushort HeatingCoolingSun1Delay => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_HC_SUN_DELAY_0).Value;

    public ReactionType HeatingSun0Type => (ReactionType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_HEATING_1).Value;

    public ReactionType CoolingSun0Type => (ReactionType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_COOLING_1).Value;

    public ushort HeatingCoolingSun0Delay => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_HC_SUN_DELAY_1).Value;

    /// <summary>
    /// Returned as the raw stored byte, with no unit conversion applied.
    /// </summary>
    public byte ActiveAtSun1AndRoomTemperatureAbove => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_UPPER_OVERHEAT_LIMIT).Value;

    public ReactionType PositionAtOverHeatingProtectionType => (ReactionType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_OVERHEAT).Value;

    public byte LimitTravelRange => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_OBJ_LIMIT_TRAVEL_RANGE).Value;

    public byte SlatTurns => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_NUMR_OF_SLAT_TURNS).Value;

    public ushort TotalSlatTurnTime => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_DUR_OF_TOTAL_SLAT_ADJUST).Value;

    public ushort TravelTimeUp => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_TRAVEL_TIME_UP).Value;

    public ushort TravelTimeDown => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_TRAVEL_TIME_DOWN).Value;

    public byte IsCalibrationEnable => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_ENABLE_OBJECT_CALIBRATION_TRAVEL).Value;

    public byte PredefinedHeightPosition1 => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_1).Value;
    public byte PredefinedHeightPosition2 => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_2).Value;
    public byte PredefinedHeightPosition3 => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_3).Value;
    public byte PredefinedHeightPosition4 => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_4).Value;
    /// <summary>
    /// The working position is stored in the fifth height slot, after the four predefined ones.
    /// </summary>
    public byte PredefinedHeightWorkingPosition => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_HEIGHT_5).Value;

    public byte PredefinedSlatPosition1 => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_1).Value;
    public byte PredefinedSlatPosition2 => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_2).Value;
    public byte PredefinedSlatPosition3 => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_3).Value;
    public byte PredefinedSlatPosition4 => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_4).Value;
    /// <summary>
    /// Slat positions use the same five-slot layout as the heights above.
    /// </summary>
    public byte PredefinedSlatWorkingPosition => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_POS_SLAT_5).Value;

    public ushort Sector => (ushort)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SECTOR).Value;

    public AssignedSafetyType SelectedSafetyAlarm1Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_1).Value;
    public AssignedSafetyType SelectedSafetyAlarm2Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_2).Value;
    public AssignedSafetyType SelectedSafetyAlarm3Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_3).Value;
    public AssignedSafetyType SelectedSafetyAlarm4Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_4).Value;
    public AssignedSafetyType SelectedSafetyAlarm5Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_5).Value;
    public AssignedSafetyType SelectedSafetyAlarm6Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_6).Value;
    public AssignedSafetyType SelectedSafetyAlarm7Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_7).Value;
    public AssignedSafetyType SelectedSafetyAlarm8Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_SELECTED_ALARM_8).Value;

    /// <summary>
    /// Exposed as the raw byte, like the other numeric settings.
    /// </summary>
    public byte InternalLogicThreshold => (byte)GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_LOGIC_CHANNEL).Value;
    // Templates

    public bool UseBasicSettingsTemplate => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE).Value);
    /// <summary>
    /// Template flags 1 to 4 map in order to the drive/hanging, safety, automatic sun protection
    /// and scenes templates.
    /// </summary>
    public bool UseDriveHangingTemplate => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE_1).Value);
    public bool UseSafetyTemplate => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE_2).Value);
    public bool UseAutomaticSunProtectionTemplate => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE_3).Value);
    public bool UseScenesTemplate => Convert.ToBoolean(GetParameter(NgfcBlindParameterHandle.PID_JASBLIND_USE_TEMPLATE_4).Value);

    /// <summary>
    /// Every definition's Handle text must be an NgfcBlindParameterHandle name, or Enum.Parse
    /// throws ArgumentException.
    /// </summary>
    public NgfcBlind(List<ReadAllChannelParametersArgs> readAllChannelParametersArgs, Pellabex.Models.Function function)
    {
      _parameters = new List<NgfcBlindParameter>();

      ChannelIndex = readAllChannelParametersArgs.First().ChannelIndex;

      // Sorted by the Index string, not numerically, so the order matches the device's only when
      // indexes share a width: "09" sorts before "0A", but "9" sorts after "0A".
      var functionParameters = function.Parameters.All().OrderBy(x => x.Index).ToList();
      // Each batch's first 4 bytes are dropped, and the remaining payloads are joined in
      // BatchIndex order; for example, two 10-byte batches give one 12-byte stream.
      var rawParameterData = readAllChannelParametersArgs.OrderBy(x => x.BatchIndex).Select(x => x.Data).Select(x => x.Skip(4)).SelectMany(x => x).ToList();
      // Indexes from all batches are merged and sorted ascending, so the stream is read as if the
      // values arrive in that order.
      var rawParameterIndexes = readAllChannelParametersArgs.Select(x => x.ParameterIndexes).SelectMany(x => x).OrderBy(x => x).ToList();

      foreach (var parameter in functionParameters)
      {
        // Only the head of the reported list is compared. A definition that does not match
        // consumes no bytes, and a reported index with no definition stays at the head, so no
        // later definition matches. Once the list is empty, FirstOrDefault yields 0.
        if (rawParameterIndexes.FirstOrDefault() == Convert.ToByte(parameter.Index, 16))
        {
          // Bit length is converted to bytes, e.g. 16 → 2. Lengths other than 1, 2 or 4 bytes add
          // no parameter but still skip their bytes, and fewer than 8 bits gives 0, which consumes
          // nothing.
          var length = parameter.ParameterInfo.DatapointTypeInfo.Length / 8;
          var handle = (NgfcBlindParameterHandle)Enum.Parse(typeof(NgfcBlindParameterHandle), parameter.ParameterInfo.Handle);
          // If too few bytes remain, no parameter is added, yet the cursor and index list still
          // advance below.
          if (length == 1 && rawParameterData.Count >= 1)
          {
            _parameters.Add(new NgfcBlindParameter(handle, rawParameterData.First(), parameter.Index));
          }

          if (length == 2 && rawParameterData.Count >= 2)
          {
            var data = rawParameterData.Take(length).ToList();
            // The two bytes are combined by BigEndian.Create in the order they appear in the
            // stream.
            var value = BigEndian.Create(data[0], data[1]);
            _parameters.Add(new NgfcBlindParameter(handle, value, parameter.Index));
          }

          if (length == 4 && rawParameterData.Count >= 4)
          {
            var data = rawParameterData.Take(length).ToList();
            var value = BigEndian.Create(data[0], data[1], data[2], data[3]);
            _parameters.Add(new NgfcBlindParameter(handle, value, parameter.Index));
          }

          // Both cursors advance together; Skip past the end yields an empty list rather than
          // throwing.
          rawParameterData = rawParameterData.Skip(length).ToList();
          rawParameterIndexes = rawParameterIndexes.Skip(1).ToList();
        }
      }

      Scenes = new List<BlindShutterScene>();
      // Scenes are numbered 1 to 16 in the handle names, e.g. i = 0 looks up
      // PID_JASBLIND_USE_SCENE_1, PID_JASBLIND_CYTEZA_SCENE_NO_1 and PID_JASBLIND_SCENE_DELAY_1.
      for (var i = 0; i < 16; i++)
      {
        var useScene = GetParameter((NgfcBlindParameterHandle)Enum.Parse(typeof(NgfcBlindParameterHandle), $"PID_JASBLIND_USE_SCENE_{i + 1}"));
        var assignScene = GetParameter((NgfcBlindParameterHandle)Enum.Parse(typeof(NgfcBlindParameterHandle), $"PID_JASBLIND_CYTEZA_SCENE_NO_{i + 1}"));
        var sceneDelay = GetParameter((NgfcBlindParameterHandle)Enum.Parse(typeof(NgfcBlindParameterHandle), $"PID_JASBLIND_SCENE_DELAY_{i + 1}"));
        // The casts assume the use and assignment values fit one byte and the delay fits two.
        Scenes.Add(new BlindShutterScene(i + 1, (byte)useScene.Value, (byte)assignScene.Value, (ushort)sceneDelay.Value));
      }
    }

    /// <summary>
    /// LINQ First throws InvalidOperationException when the handle was never decoded, and if a
    /// handle was decoded twice the earlier entry wins.
    /// </summary>
    public NgfcBlindParameter GetParameter(NgfcBlindParameterHandle handle)
    {
      return _parameters.First(x => x.Handle == handle);
    }

    /// <summary>
    /// Returns the backing list itself, typed as the shared parameter interface, not a copy.
    /// </summary>
    public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters()
    {
      return _parameters;
    }
  }

  /// <summary>
  /// One scene slot of the channel, built from the decoded per-scene use flag, assigned scene
  /// number and delay.
  /// </summary>
  public class BlindShutterScene
  {
    public int SceneIndex { get; }
    public byte UseScene { get; }
    public byte Scene1Bit { get; }
    public byte AssignScene { get; }
    public ushort SceneDelay { get; }
    public byte ScenePosition { get; }
    public byte SceneSlat { get; }

    /// <summary>
    /// sceneIndex is 1-based, matching the numbering in the handle names.
    /// </summary>
    public BlindShutterScene(int sceneIndex, byte useScene, byte assignScene, ushort sceneDelay)
    {
      SceneIndex = sceneIndex;
      UseScene = useScene;
      AssignScene = assignScene;
      SceneDelay = sceneDelay;
    }
  }
}
