/*
 * Decodes the parameters of one channel, read back in one or more batches, into typed values and
 * sixteen scene entries. The constructor joins the batch payloads and walks the function's
 * parameter definitions in index order. It takes bytes only for definitions whose index comes next
 * in the sorted read indexes, and stores each decoded value under the enum handle parsed from the
 * definition's handle name. Every property and the scene list then read those stored values
 * through GetParameter. So _parameters must be filled before any property or scene lookup runs.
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

namespace Extension.NGFC.Communication.Model
{
    public class NgfcBlindTemplate: IParameterModelBase<NgfcBlindTemplateParameter, NgfcBlindTemplateParameterHandle>
    {
        #region Properties
        /// <summary>
        /// Filled once by the constructor, in parameter index order, and searched linearly by
        /// GetParameter; a handle that was never decoded is simply absent.
        /// </summary>
        private readonly List<NgfcBlindTemplateParameter> _parameters;

        /// <summary>
        /// Taken from the first read batch only, so the batches are expected to belong to one
        /// channel.
        /// </summary>
        public ushort ChannelIndex { get; }
        /// <summary>
        /// Holds exactly sixteen entries, numbered 1 to 16, built at the end of the constructor.
        /// </summary>
        public List<BlindShutterScene> Scenes { get; }

        /// <summary>
        /// Each flag goes through Convert.ToBoolean, so a numeric stored value of 0 reads as false
        /// and any nonzero value reads as true. Like every property here, it throws
        /// InvalidOperationException from GetParameter if its handle was not decoded.
        /// </summary>
        public bool IsFunctionSunProtectionEnabled => Convert.ToBoolean(GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_SUN_PROTECTION).Value);

        public bool IsFunctionHeatingCoolingEnabled => Convert.ToBoolean(GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_HEATING_COOLING).Value);

        public bool IsFunctionOverheatProtectionEnabled => Convert.ToBoolean(GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_OVERHEAT_PROTECTION).Value);

        public bool IsForcedOperationEnabled => Convert.ToBoolean(GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_FORCED_2BIT).Value);

        public bool IsSafety1Enabled => Convert.ToBoolean(GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_CHANNEL_ALARM_1).Value);

        public bool IsSafety2Enabled => Convert.ToBoolean(GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_CHANNEL_ALARM_2).Value);

        public bool IsTravelTimeDetectionEnabled => Convert.ToBoolean(GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_TRAVEL_TIME_DETECTION).Value);

        public bool IsWorkingPositionEnabled => Convert.ToBoolean(GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SLAT_WORKING_POSITON_ENABLED).Value);

        /// <summary>
        /// The stored value is narrowed to byte before the enum cast, and C# enum casts do not
        /// validate, so an undefined raw value yields an unnamed ReactionType rather than an error.
        /// </summary>
        public ReactionType GlareProtectionSun1Type => (ReactionType)(byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SUN_0).Value;

        public ReactionType GlareProtectionSun0Type => (ReactionType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SUN_1).Value;
        
        /// <summary>
        /// Delay and time properties cast the stored value straight to ushort; each of them is
        /// re-read from the parameter list on every access, with nothing cached.
        /// </summary>
        public ushort GlareProtectionSun1Delay => (ushort) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SP_SUN_DELAY_0).Value;
        
        public ushort GlareProtectionSun0Delay => (ushort)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SP_SUN_DELAY_1).Value;
        
        public ushort DelayAtPresence1 => (ushort) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_DELAY_PRESENCE_1).Value;
        
        public ushort DelayAtPresence0 => (ushort)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_DELAY_PRESENCE_0).Value;

        public ReactionType HeatingSun1Type => (ReactionType)(byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEATING_0).Value;

        public ReactionType CoolingSun1Type => (ReactionType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_COOLING_0).Value;

        public ushort HeatingCoolingSun1Delay => (ushort) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_HC_SUN_DELAY_0).Value;

        public ReactionType HeatingSun0Type => (ReactionType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEATING_1).Value;

        public ReactionType CoolingSun0Type => (ReactionType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_COOLING_1).Value;

        public ushort HeatingCoolingSun0Delay => (ushort)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_HC_SUN_DELAY_1).Value;

        /// <summary>
        /// Byte-typed settings return the raw stored number with no range check or unit conversion.
        /// </summary>
        public byte ActiveAtSun1AndRoomTemperatureAbove => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_UPPER_OVERHEAT_LIMIT).Value;
        
        public ReactionType PositionAtOverHeatingProtectionType => (ReactionType)(byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_OVERHEAT).Value;

        public byte LimitTravelRange => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_OBJ_LIMIT_TRAVEL_RANGE).Value;

        public byte SlatTurns => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_NUMR_OF_SLAT_TURNS).Value;

        public ushort TotalSlatTurnTime => (ushort) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_DUR_OF_TOTAL_SLAT_ADJUST).Value;

        public ushort TravelTimeUp => (ushort) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_TRAVEL_TIME_UP).Value;

        public ushort TravelTimeDown => (ushort) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_TRAVEL_TIME_DOWN).Value;

        public byte InternalLogicThreshold => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_LOGIC_CHANNEL).Value;

        public byte IsCalibrationEnable => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_ENABLE_OBJECT_CALIBRATION_TRAVEL).Value;

        public byte PredefinedHeightPosition1 => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_1).Value;

        public byte PredefinedHeightPosition2 => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_2).Value;

        public byte PredefinedHeightPosition3 => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_3).Value;

        public byte PredefinedHeightPosition4 => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_4).Value;

        public byte PredefinedHeightWorkingPosition => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_HEIGHT_5).Value;

        public byte PredefinedSlatPosition1 => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_1).Value;

        public byte PredefinedSlatPosition2 => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_2).Value;

        public byte PredefinedSlatPosition3 => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_3).Value;

        public byte PredefinedSlatPosition4 => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_4).Value;

        public byte PredefinedSlatWorkingPosition => (byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_POS_SLAT_5).Value;

        /// <summary>
        /// The eight alarm selections use the same byte-then-enum cast as the reaction types, so
        /// out-of-range raw values pass through unchecked.
        /// </summary>
        public AssignedSafetyType SelectedSafetyAlarm1Type => (AssignedSafetyType)(byte) GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_1).Value;

        public AssignedSafetyType SelectedSafetyAlarm2Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_2).Value;

        public AssignedSafetyType SelectedSafetyAlarm3Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_3).Value;

        public AssignedSafetyType SelectedSafetyAlarm4Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_4).Value;

        public AssignedSafetyType SelectedSafetyAlarm5Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_5).Value;

        public AssignedSafetyType SelectedSafetyAlarm6Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_6).Value;

        public AssignedSafetyType SelectedSafetyAlarm7Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_7).Value;

        public AssignedSafetyType SelectedSafetyAlarm8Type => (AssignedSafetyType)(byte)GetParameter(NgfcBlindTemplateParameterHandle.PID_JASBLIND_TEMPLATE_SELECTED_ALARM_8).Value;
        #endregion

        #region Constructor
        /// <summary>
        /// Every batch payload is assumed to start with four header bytes, followed by parameter
        /// values packed back to back in ascending index order. A definition whose index is missing
        /// from the read indexes contributes no bytes.
        /// </summary>
        public NgfcBlindTemplate(List<ReadAllChannelParametersArgs> readAllChannelParametersArgs, Function function)
        {
            _parameters = new List<NgfcBlindTemplateParameter>();
            // First throws InvalidOperationException when no batches are given, so an empty read
            // fails here, before any decoding.
            ChannelIndex =
                readAllChannelParametersArgs
                .First().ChannelIndex;

            // Ordering by Index lines the definitions up with the sorted indexes and with the byte
            // order of the joined payload.
            var parameters =
                function.Parameters.All()
                .OrderBy(x => x.Index)
                .ToList();

            // Batches are put in BatchIndex order first, so payloads that arrive out of order
            // still join into one continuous byte stream. The four header bytes are dropped from
            // each batch before joining.
            var data =
                readAllChannelParametersArgs
                .OrderBy(x => x.BatchIndex)
                .Select(x => x.Data)
                .Select(x => x.Skip(4))
                .SelectMany(x => x)
                .ToList();

            // All read indexes from all batches are flattened and sorted ascending. The loop below
            // consumes them from the front, one per matched definition.
            var indexes =
                readAllChannelParametersArgs
                .Select(x => x.ParameterIndexes)
                .SelectMany(x => x)
                .OrderBy(x => x)
                .ToList();

            // Worked example: read indexes [1, 3] and definitions "01" (8 bits), "02" (16 bits),
            // "03" (16 bits). "01" matches and takes one byte. "02" does not match the new head 3,
            // so it is skipped without consuming data. "03" matches and takes the next two bytes.
            foreach (var parameter in parameters)
            {
                // Index is parsed as hexadecimal, so "1A" compares as 26. A mismatch means this
                // definition was not read, and its bytes must not be consumed.
                if (indexes.FirstOrDefault() != Convert.ToByte(parameter.Index, 16))
                    continue;

                // parameter length
                var parameterLength =
                    parameter.ParameterInfo.DatapointTypeInfo.Length / 8;

                // parameter handle from its name
                var handle =
                    (NgfcBlindTemplateParameterHandle)Enum.Parse(typeof(NgfcBlindTemplateParameterHandle), parameter.ParameterInfo.Handle);
                
                // DatapointTypeInfo.Length is in bits, so 8 bits give one byte. Each size branch
                // also requires that many bytes to remain; otherwise nothing is stored for this
                // handle.
                if (parameterLength == 1 && data.Count>= 1)
                {
                    _parameters.Add(new NgfcBlindTemplateParameter(handle, data.First(), parameter.Index));
                }

                // Two-byte values are combined through BigEndian.Create from the next two bytes in
                // stream order.
                if (parameterLength == 2 && data.Count >= 2)
                {
                    var twoBytes =
                        data.Take(parameterLength).ToList();
                    var value =
                        BigEndian.Create(twoBytes[0], twoBytes[1]);

                    _parameters.Add(new NgfcBlindTemplateParameter(handle, value, parameter.Index));
                }

                // Four-byte values are combined the same way from the next four bytes.
                if (parameterLength == 4 && data.Count >= 4)
                {
                    var fourBytes =
                        data.Take(parameterLength).ToList();
                    var value =
                        BigEndian.Create(fourBytes[0], fourBytes[1], fourBytes[2], fourBytes[3]);

                    _parameters.Add(new NgfcBlindTemplateParameter(handle, value, parameter.Index));
                }

                // The data pointer advances by the definition's length, even when no size branch
                // stored a value. This keeps later parameters aligned with their bytes.
                data =
                    data
                    .Skip(parameterLength)
                    .ToList();

                // Dropping the matched index exposes the next expected index for the following
                // definitions.
                indexes =
                    indexes
                    .Skip(1)
                    .ToList();
            }

            Scenes = new List<BlindShutterScene>();
            // The scene handles are looked up by name with suffixes 1 to 16. Enum.Parse throws if
            // one of those names does not exist, and GetParameter throws if the handle was not
            // decoded above.
            for (var i = 0; i < 16; i++)
            {
                NgfcBlindTemplateParameter useSceneParam = GetParameter((NgfcBlindTemplateParameterHandle) Enum.Parse(typeof(NgfcBlindTemplateParameterHandle), $"PID_JASBLIND_TEMPLATE_USE_SCENE_{(i + 1)}"));
                NgfcBlindTemplateParameter sceneNrParam = GetParameter((NgfcBlindTemplateParameterHandle) Enum.Parse(typeof(NgfcBlindTemplateParameterHandle), $"PID_JASBLIND_TEMPLATE_CYTEZA_SCENE_NO_{(i + 1)}"));
                NgfcBlindTemplateParameter delayParam = GetParameter((NgfcBlindTemplateParameterHandle) Enum.Parse(typeof(NgfcBlindTemplateParameterHandle), $"PID_JASBLIND_TEMPLATE_SCENE_DELAY_{(i + 1)}"));

                // Scene numbers are one-based, so loop index 0 becomes scene 1. The enable flag
                // and scene number are narrowed to byte, and the delay to ushort.
                Scenes.Add(new BlindShutterScene(i + 1, (byte)useSceneParam.Value, (byte)sceneNrParam.Value, (ushort)delayParam.Value));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the first stored parameter with the given handle and throws
        /// InvalidOperationException when none exists. Every property above depends on this lookup.
        /// </summary>
        public NgfcBlindTemplateParameter GetParameter(NgfcBlindTemplateParameterHandle handle)
        {
            return _parameters
                .First(x => x.Handle == handle);
        }

        /// <summary>
        /// Hands back the internal list itself as an enumerable, without copying it.
        /// </summary>
        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters()
        {
            return _parameters;
        }
        #endregion
    }
}
