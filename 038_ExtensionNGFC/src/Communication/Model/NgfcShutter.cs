/*
 * Decodes one shutter channel's raw parameter bytes into typed values, then exposes them as named,
 * read-only settings. The constructor joins the channel's read batches into one byte stream and
 * one sorted index list. It walks the function's parameter definitions in index order and consumes
 * bytes from that stream for each definition whose index comes up next. It then builds the sixteen
 * scene entries from decoded parameters. Every property and the scene setup read values through
 * GetParameter, so each handle they name must have been decoded.
 */
using Pellabex.Communication.Model;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Models;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Model.Parameters;
using Extension.NGFC.Model;
using Extension.NGFC.Model.Shutter;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Model
{
    /// <summary>
    /// Construction does all the decoding; after that the parameter list and scenes are only read.
    /// </summary>
    public class NgfcShutter : IParameterModelBase<NgfcShutterParameter, NgfcShutterParameterHandle>
    {
        /// <summary>
        /// Decoded parameters in decode order, one per matched definition with a 1, 2 or 4 byte
        /// length; this is the only store GetParameter searches.
        /// </summary>
        private List<NgfcShutterParameter> _parameters
        {
            get;
        }
        /// <summary>
        /// Taken from the first read batch only; later batches are assumed to belong to the same
        /// channel.
        /// </summary>
        public ushort ChannelIndex
        {
            get;
        }
        /// <summary>
        /// Always holds sixteen entries numbered 1 to 16, filled once in the constructor.
        /// </summary>
        public List<BlindShutterScene> Scenes
        {
            get;
        }
        /// <summary>
        /// Flag properties treat any nonzero stored value as true via Convert.ToBoolean; like every
        /// property here, they throw if their handle was not decoded.
        /// </summary>
        public bool IsFunctionScenesEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_SCENES).Value);
        public bool IsFunctionSunProtectionEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_SUN_PROTECTION).Value);
        public bool IsFunctionHeatingCoolingEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_HEATING_COOLING).Value);
        public bool IsFunctionOverheatProtectionEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_OVERHEAT_PROTECTION).Value);
        public bool IsForcedOperationEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_FORCED_2BIT).Value);
        public bool IsSafety1Enabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_CHANNEL_ALARM_1).Value);
        public bool IsSafety2Enabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_CHANNEL_ALARM_2).Value);
        public bool IsTravelTimeDetectionEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_TRAVEL_TIME_DETECTION).Value);
        public bool IsWorkingPositionEnabled => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SLAT_WORKING_POSITON_ENABLED).Value);
        /// <summary>
        /// Enum properties narrow the stored value to a byte and cast it; a byte with no matching
        /// enum member still casts without error.
        /// </summary>
        public OperatingMode OperatingMode => (OperatingMode)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_OPERATION_MODE).Value;
        public ReactionType GlareProtectionSun1Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SUN_0).Value;
        public ReactionType GlareProtectionSun0Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_SUN_1).Value;
        public ushort GlareProtectionSun1Delay => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SP_SUN_DELAY_0).Value;
        public ushort GlareProtectionSun0Delay => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SP_SUN_DELAY_1).Value;
        public ushort DelayAtPresence1 => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_DELAY_PRESENCE_1).Value;
        public ushort DelayAtPresence0 => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_DELAY_PRESENCE_0).Value;
        public ReactionType HeatingSun1Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEATING_0).Value;
        public ReactionType CoolingSun1Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_COOLING_0).Value;
        public ushort HeatingCoolingSun1Delay => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_HC_SUN_DELAY_0).Value;
        public ReactionType HeatingSun0Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEATING_1).Value;
        public ReactionType CoolingSun0Type => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_COOLING_1).Value;
        public ushort HeatingCoolingSun0Delay => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_HC_SUN_DELAY_1).Value;
        public byte ActiveAtSun1AndRoomTemperatureAbove => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_UPPER_OVERHEAT_LIMIT).Value;
        public ReactionType PositionAtOverHeatingProtectionType => (ReactionType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_OVERHEAT).Value;
        public byte LimitTravelRange => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_OBJ_LIMIT_TRAVEL_RANGE).Value;
        public byte SlatTurns => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_NUMR_OF_SLAT_TURNS).Value;
        public ushort TotalSlatTurnTime => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_DUR_OF_TOTAL_SLAT_ADJUST).Value;
        public ushort TravelTimeUp => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_TRAVEL_TIME_UP).Value;
        public ushort TravelTimeDown => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_TRAVEL_TIME_DOWN).Value;
        public byte IsCalibrationEnable => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_ENABLE_OBJECT_CALIBRATION_TRAVEL).Value;
        public byte PredefinedHeightPosition1 => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_1).Value;
        public byte PredefinedHeightPosition2 => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_2).Value;
        public byte PredefinedHeightPosition3 => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_3).Value;
        public byte PredefinedHeightPosition4 => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_4).Value;
        public byte PredefinedHeightWorkingPosition => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_POS_HEIGHT_5).Value;
        public ushort Sector => (ushort)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SECTOR).Value;
        public AssignedSafetyType SelectedSafetyAlarm1Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_1).Value;
        public AssignedSafetyType SelectedSafetyAlarm2Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_2).Value;
        public AssignedSafetyType SelectedSafetyAlarm3Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_3).Value;
        public AssignedSafetyType SelectedSafetyAlarm4Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_4).Value;
        public AssignedSafetyType SelectedSafetyAlarm5Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_5).Value;
        public AssignedSafetyType SelectedSafetyAlarm6Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_6).Value;
        public AssignedSafetyType SelectedSafetyAlarm7Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_7).Value;
        public AssignedSafetyType SelectedSafetyAlarm8Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_SELECTED_ALARM_8).Value;
        public byte InternalLogicThreshold => (byte)GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_LOGIC_CHANNEL).Value;
        public bool UseBasicSettingsTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE).Value);
        public bool UseDriveHangingTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_1).Value);
        public bool UseSafetyTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_2).Value);
        public bool UseAutomaticSunProtectionTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_3).Value);
        public bool UseScenesTemplate => Convert.ToBoolean(GetParameter(NgfcShutterParameterHandle.PID_JASSHUTTER_USE_TEMPLATE_4).Value);
        /// <summary>
        /// Requires at least one batch, a handle name for each matched definition that parses as
        /// NgfcShutterParameterHandle, and all 48 scene parameters among the decoded values, or
        /// construction throws.
        /// </summary>
        public NgfcShutter(List<ReadAllChannelParametersArgs> readAllChannelParametersArgs, Function function)
        {
            _parameters = new List<NgfcShutterParameter>();
            // First throws on an empty batch list, so an empty read cannot produce a shutter.
            ChannelIndex = readAllChannelParametersArgs.First().ChannelIndex;
            // Definitions are sorted by their Index text so they line up with the numerically
            // sorted index list below; the pairing depends on both orders agreeing.
            List<Pellabex.Models.IParameter> functionParameters = (from x in function.Parameters.All()
                                                 orderby x.Index
                                                 select x).ToList();
            // Batches are joined in BatchIndex order, and the first 4 bytes of each batch's Data
            // are dropped, so only parameter payload bytes remain in one continuous stream.
            List<byte> parameterData = (from x in readAllChannelParametersArgs
                                orderby x.BatchIndex
                                select x.Data into x
                                select x.Skip(4) into x
                                select x).SelectMany(x => x).ToList();
            // Indexes from all batches are merged and sorted ascending, matching the order in
            // which the payload bytes are consumed.
            List<byte> parameterIndexes = (from x in readAllChannelParametersArgs.Select(x => x.ParameterIndexes).SelectMany(x => x)
                                orderby x
                                select x).ToList();
            // Walks the definitions and the index list together: only a definition whose index is
            // at the head of the list consumes data, and all others are skipped without touching
            // the byte stream.
            foreach (Pellabex.Models.IParameter item in functionParameters)
            {
                // Index holds hex text, so "1A" is compared as 26. Once every index is consumed,
                // FirstOrDefault gives 0, and only a definition whose index parses to 0 could
                // still match.
                if (parameterIndexes.FirstOrDefault() == Convert.ToByte(item.Index, 16))
                {
                    // The datapoint length is in bits, so 8 gives 1 byte, 16 gives 2 and 32 gives
                    // 4; any other length decodes nothing but still consumes bytes below.
                    int byteLength = item.ParameterInfo.DatapointTypeInfo.Length / 8;
                    // Enum.Parse throws if the definition's handle name has no
                    // NgfcShutterParameterHandle member.
                    NgfcShutterParameterHandle handle = (NgfcShutterParameterHandle)Enum.Parse(typeof(NgfcShutterParameterHandle), item.ParameterInfo.Handle);
                    // If fewer bytes remain than the length needs, no parameter is added, and a
                    // later lookup of that handle will throw.
                    if (byteLength == 1 && parameterData.Count >= 1)
                    {
                        _parameters.Add(new NgfcShutterParameter(handle, parameterData.First(), item.Index));
                    }
                    if (byteLength == 2 && parameterData.Count >= 2)
                    {
                        List<byte> ushortBytes = (from x in parameterData.Take(byteLength)
                                            select x).ToList();
                        // The bytes go to BigEndian.Create in stream order, first byte first.
                        ushort ushortValue = BigEndian.Create(ushortBytes[0], ushortBytes[1]);
                        _parameters.Add(new NgfcShutterParameter(handle, ushortValue, item.Index));
                    }
                    if (byteLength == 4 && parameterData.Count >= 4)
                    {
                        List<byte> uintBytes = (from x in parameterData.Take(byteLength)
                                            select x).ToList();
                        uint uintValue = BigEndian.Create(uintBytes[0], uintBytes[1], uintBytes[2], uintBytes[3]);
                        _parameters.Add(new NgfcShutterParameter(handle, uintValue, item.Index));
                    }
                    // The cursor moves on by byteLength bytes and one index whether or not a value
                    // was added, keeping later parameters aligned with their bytes.
                    parameterData = (from x in parameterData.Skip(byteLength)
                             select x).ToList();
                    parameterIndexes = (from x in parameterIndexes.Skip(1)
                             select x).ToList();
                }
            }
            Scenes = new List<BlindShutterScene>();
            // Each scene i (0 to 15) reads three parameters whose handle names end in i + 1; for
            // example, i = 0 reads PID_JASSHUTTER_USE_SCENE_1, PID_JASSHUTTER_CYTEZA_SCENE_NO_1
            // and PID_JASSHUTTER_SCENE_DELAY_1.
            for (int i = 0; i < 16; i++)
            {
                // The handle is found by building its name, so a missing enum member makes
                // Enum.Parse throw, and an undecoded parameter makes GetParameter throw.
                NgfcShutterParameter useScene = GetParameter((NgfcShutterParameterHandle)Enum.Parse(typeof(NgfcShutterParameterHandle), $"PID_JASSHUTTER_USE_SCENE_{i + 1}"));
                NgfcShutterParameter sceneNumber = GetParameter((NgfcShutterParameterHandle)Enum.Parse(typeof(NgfcShutterParameterHandle), $"PID_JASSHUTTER_CYTEZA_SCENE_NO_{i + 1}"));
                NgfcShutterParameter sceneDelay = GetParameter((NgfcShutterParameterHandle)Enum.Parse(typeof(NgfcShutterParameterHandle), $"PID_JASSHUTTER_SCENE_DELAY_{i + 1}"));
                // Scene numbers start at 1. The use flag and scene number are narrowed to bytes
                // and the delay to ushort, as the BlindShutterScene constructor takes them.
                Scenes.Add(new BlindShutterScene(i + 1, (byte)useScene.Value, (byte)sceneNumber.Value, (ushort)sceneDelay.Value));
            }
        }
        /// <summary>
        /// Linear search through the decoded list; First throws InvalidOperationException when the
        /// handle is absent, and if a handle was decoded twice the earlier entry wins.
        /// </summary>
        public NgfcShutterParameter GetParameter(NgfcShutterParameterHandle handle) => (from x in _parameters
                                                                                        where x.Handle == handle
                                                                                        select x).First();
        /// <summary>
        /// Returns the decoded list itself as an enumerable rather than a copy.
        /// </summary>
        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters() => _parameters;
    }
}
