/*
 * Decodes a shutter channel's template parameters from one or more batched read responses into
 * typed values. The Function's parameter list acts as the schema: it gives each value's handle,
 * byte width and decode order. The constructor joins the batch payloads and walks the schema in
 * Index order, consuming bytes only for indexes the device reported. It then builds the scene
 * entries from the decoded values. Every public property and the scene setup read through
 * GetParameter, so each depends on the constructor having decoded the matching handle.
 */
using Pellabex.Communication.Model;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Models;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Model.Parameters;
using Extension.NGFC.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Model
{
    /// <summary>
    /// Read-only once constructed: all state is set in the constructor and no member changes it
    /// afterwards.
    /// </summary>
    public class NgfcShutterTemplate : IParameterModelBase<NgfcShutterTemplateParameter, NgfcShutterTemplateParameterHandle>
    {
        /// <summary>
        /// Filled only by the constructor, in schema order; it gets one entry per reported index
        /// whose width is 1, 2 or 4 bytes and whose bytes were actually present in the response.
        /// </summary>
        private List<NgfcShutterTemplateParameter> _parameters { get; }
        /// <summary>
        /// Taken from the first batch only; the ChannelIndex values of any further batches are not
        /// read.
        /// </summary>
        public ushort ChannelIndex { get; }
        /// <summary>
        /// Always sixteen entries, numbered 1 to 16, built at the end of the constructor.
        /// </summary>
        public List<BlindShutterScene> Scenes { get; }

        /// <summary>
        /// Convert.ToBoolean turns a raw value of 0 into false and any non-zero value into true;
        /// the other flag properties below use the same conversion.
        /// </summary>
        public bool IsFunctionSunProtectionEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_ENABLE_SUN_PROTECTION).Value);
            }
        }

        public bool IsFunctionHeatingCoolingEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_ENABLE_HEATING_COOLING).Value);
            }
        }

        public bool IsFunctionOverheatProtectionEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_ENABLE_OVERHEAT_PROTECTION).Value);
            }
        }

        public bool IsForcedOperationEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_ENABLE_FORCED_2BIT).Value);
            }
        }

        public bool IsSafety1Enabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_ENABLE_CHANNEL_ALARM_1).Value);
            }
        }

        public bool IsSafety2Enabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_ENABLE_CHANNEL_ALARM_2).Value);
            }
        }

        public bool IsTravelTimeDetectionEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_TRAVEL_TIME_DETECTION).Value);
            }
        }

        public bool IsWorkingPositionEnabled
        {
            get
            {
                return Convert.ToBoolean(GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SLAT_WORKING_POSITON_ENABLED).Value);
            }
        }

        /// <summary>
        /// Each expression-bodied getter from here on throws if its handle was not decoded, because
        /// GetParameter uses First; enum-typed ones cast the raw value to byte before casting to
        /// the enum.
        /// </summary>
        public ReactionType GlareProtectionSun1Type => (ReactionType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_SUN_0).Value;
        public ReactionType GlareProtectionSun0Type => (ReactionType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_SUN_1).Value;
        public ushort GlareProtectionSun1Delay => (ushort)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SP_SUN_DELAY_0).Value;
        public ushort GlareProtectionSun0Delay => (ushort)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SP_SUN_DELAY_1).Value;
        public ushort DelayAtPresence1 => (ushort)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_DELAY_PRESENCE_1).Value;
        public ushort DelayAtPresence0 => (ushort)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_DELAY_PRESENCE_0).Value;
        public ReactionType HeatingSun1Type => (ReactionType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_HEATING_0).Value;
        public ReactionType CoolingSun1Type => (ReactionType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_COOLING_0).Value;
        public ushort HeatingCoolingSun1Delay => (ushort)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_HC_SUN_DELAY_0).Value;
        public ReactionType HeatingSun0Type => (ReactionType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_HEATING_1).Value;
        public ReactionType CoolingSun0Type => (ReactionType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_COOLING_1).Value;
        public ushort HeatingCoolingSun0Delay => (ushort)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_HC_SUN_DELAY_1).Value;
        public byte ActiveAtSun1AndRoomTemperatureAbove => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_UPPER_OVERHEAT_LIMIT).Value;
        public ReactionType PositionAtOverHeatingProtectionType => (ReactionType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_OVERHEAT).Value;
        public byte LimitTravelRange => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_ENABLE_OBJ_LIMIT_TRAVEL_RANGE).Value;
        public byte SlatTurns => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_NUMR_OF_SLAT_TURNS).Value;
        public ushort TotalSlatTurnTime => (ushort)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_DUR_OF_TOTAL_SLAT_ADJUST).Value;
        public ushort TravelTimeUp => (ushort)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_TRAVEL_TIME_UP).Value;
        public ushort TravelTimeDown => (ushort)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_TRAVEL_TIME_DOWN).Value;
        public byte InternalLogicThreshold => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_LOGIC_CHANNEL).Value;
        public byte IsCalibrationEnable => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_ENABLE_OBJECT_CALIBRATION_TRAVEL).Value;
        public byte PredefinedHeightPosition1 => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_1).Value;
        public byte PredefinedHeightPosition2 => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_2).Value;
        public byte PredefinedHeightPosition3 => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_3).Value;
        public byte PredefinedHeightPosition4 => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_4).Value;
        public byte PredefinedHeightWorkingPosition => (byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_POS_HEIGHT_5).Value;
        public AssignedSafetyType SelectedSafetyAlarm1Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_1).Value;
        public AssignedSafetyType SelectedSafetyAlarm2Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_2).Value;
        public AssignedSafetyType SelectedSafetyAlarm3Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_3).Value;
        public AssignedSafetyType SelectedSafetyAlarm4Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_4).Value;
        public AssignedSafetyType SelectedSafetyAlarm5Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_5).Value;
        public AssignedSafetyType SelectedSafetyAlarm6Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_6).Value;
        public AssignedSafetyType SelectedSafetyAlarm7Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_7).Value;
        public AssignedSafetyType SelectedSafetyAlarm8Type => (AssignedSafetyType)(byte)GetParameter(NgfcShutterTemplateParameterHandle.PID_JASSHUTTER_TEMPLATE_SELECTED_ALARM_8).Value;

        /// <summary>
        /// Requires at least one batch, since First throws on an empty list. Payload bytes are
        /// matched to parameters purely by position, so the schema order, the sorted indexes and
        /// the joined data must line up exactly.
        /// </summary>
        public NgfcShutterTemplate(List<ReadAllChannelParametersArgs> readAllChannelParametersArgs, Function function)
        {
            _parameters = new List<NgfcShutterTemplateParameter>();
            ChannelIndex = readAllChannelParametersArgs.First().ChannelIndex;
            // The byte stream is consumed in this order, so it has to match the order in which the
            // values appear in the response data.
            var orderedFunctionParameters = function.Parameters.All().OrderBy(x => x.Index).ToList();
            // Batches are joined in BatchIndex order after dropping each batch's first 4 bytes,
            // leaving only value bytes; for example, batches of 7 and 6 bytes yield 3 + 2 = 5
            // value bytes.
            var responseData = readAllChannelParametersArgs.OrderBy(x => x.BatchIndex).Select(x => x.Data).Select(x => x.Skip(4)).Select(x => x).SelectMany(x => x).ToList();
            // Indexes from all batches are merged and sorted ascending, so the smallest unconsumed
            // index sits at the front for the comparison below.
            var responseParameterIndexes = readAllChannelParametersArgs.Select(x => x.ParameterIndexes).Select(x => x).SelectMany(x => x).OrderBy(x => x).ToList();

            // Schema parameters the device did not report fail the check below and are passed over
            // without consuming any bytes.
            foreach (var parameter in orderedFunctionParameters)
            {
                // Index is a hexadecimal string, so an Index of "1A" is compared as 26 against the
                // front reported index.
                if (responseParameterIndexes.FirstOrDefault() == Convert.ToByte(parameter.Index, 16))
                {
                    // Datapoint length is given in bits; for example, 16 bits gives 2 bytes and 32
                    // bits gives 4.
                    var length = parameter.ParameterInfo.DatapointTypeInfo.Length / 8;
                    // The schema's Handle string must name a member of
                    // NgfcShutterTemplateParameterHandle, otherwise Enum.Parse throws and
                    // construction fails.
                    var enumHandle = (NgfcShutterTemplateParameterHandle)Enum.Parse(typeof(NgfcShutterTemplateParameterHandle), parameter.ParameterInfo.Handle);

                    // A one-byte value is stored as the raw byte, without any combining step.
                    if (length == 1 && responseData.Count >= 1)
                    {
                        _parameters.Add(new NgfcShutterTemplateParameter(enumHandle, responseData.First(), parameter.Index));
                    }
                    if (length == 2 && responseData.Count >= 2)
                    {
                        var data = responseData.Take(length).ToList();
                        // The two bytes are handed to BigEndian.Create in stream order, first byte
                        // first.
                        var value = BigEndian.Create(data[0], data[1]);
                        _parameters.Add(new NgfcShutterTemplateParameter(enumHandle, value, parameter.Index));
                    }
                    if (length == 4 && responseData.Count >= 4)
                    {
                        var data = responseData.Take(length).ToList();
                        // Four bytes go to BigEndian.Create in stream order, the same way as the
                        // two-byte case.
                        var value = BigEndian.Create(data[0], data[1], data[2], data[3]);
                        _parameters.Add(new NgfcShutterTemplateParameter(enumHandle, value, parameter.Index));
                    }
                    // Bytes and the index are consumed even when no branch above stored a value,
                    // so a width other than 1, 2 or 4 still advances past its bytes.
                    responseData = responseData.Skip(length).ToList();
                    responseParameterIndexes = responseParameterIndexes.Skip(1).ToList();
                }
            }

            Scenes = new List<BlindShutterScene>();
            // Each scene needs three handles whose names end in the scene number 1 to 16.
            // Enum.Parse throws for an undefined name and GetParameter throws for an undecoded
            // value, so a response lacking any of these 48 values makes the constructor fail.
            for (int i = 0; i < 16; i++)
            {
                var parameterUseScene = GetParameter((NgfcShutterTemplateParameterHandle)Enum.Parse(typeof(NgfcShutterTemplateParameterHandle), $"PID_JASSHUTTER_TEMPLATE_USE_SCENE_{i + 1}"));
                var parameterCytezaNumber = GetParameter((NgfcShutterTemplateParameterHandle)Enum.Parse(typeof(NgfcShutterTemplateParameterHandle), $"PID_JASSHUTTER_TEMPLATE_CYTEZA_SCENE_NO_{i + 1}"));
                var parameterDelay = GetParameter((NgfcShutterTemplateParameterHandle)Enum.Parse(typeof(NgfcShutterTemplateParameterHandle), $"PID_JASSHUTTER_TEMPLATE_SCENE_DELAY_{i + 1}"));
                // Scene numbers are 1-based: loop index 0 becomes scene 1, matching the name
                // suffixes used above.
                Scenes.Add(new BlindShutterScene(i + 1, (byte)parameterUseScene.Value, (byte)parameterCytezaNumber.Value, (ushort)parameterDelay.Value));
            }
        }

        /// <summary>
        /// Linear search returning the first match. It throws InvalidOperationException when the
        /// handle was never decoded, and that is how every property getter fails on a missing
        /// value.
        /// </summary>
        public NgfcShutterTemplateParameter GetParameter(NgfcShutterTemplateParameterHandle handle)
        {
            return _parameters.First(x => x.Handle == handle);
        }

        /// <summary>
        /// Returns the internal list itself, typed as the shared IParameter interface, rather than
        /// a copy.
        /// </summary>
        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters()
        {
            return _parameters;
        }
    }
}
