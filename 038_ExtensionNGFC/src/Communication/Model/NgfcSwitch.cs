/*
 * Decodes one switch channel's parameter values from batched read responses, using the function's
 * parameter descriptions to tell which handle each run of bytes belongs to and how wide it is. The
 * constructor does all the work: it joins the batch payloads into one byte stream, walks the
 * described parameters in index order, and takes bytes from the stream for each parameter the
 * device actually returned. The typed properties then read single values back through
 * GetParameter, so each one works only if its handle was decoded.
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
    public class NgfcSwitch : IParameterModelBase<NgfcSwitchParameter, NgfcSwitchParameterHandle>
    {
        #region Properties

        /// <summary>
        /// Decoded parameters in the order they were matched, filled only by the constructor and
        /// never changed afterwards.
        /// </summary>
        private List<NgfcSwitchParameter> _parameters { get; }

        public ushort ChannelIndex { get; }

        /// <summary>
        /// The unboxing cast to byte works only if this parameter was stored as a byte value, which
        /// the one-byte branch of the constructor produces.
        /// </summary>
        public byte InternalLogicThreshold =>
            (byte) GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_LOGIC_CHANNEL).Value;

        /// <summary>
        /// Convert.ToBoolean turns any nonzero stored number into true and zero into false.
        /// </summary>
        public bool UseSafetyTemplate =>
            Convert.ToBoolean(GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_USE_TEMPLATE).Value);

        public bool OutputInverted =>
            Convert.ToBoolean(GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_INVERT_OUTPUT).Value);

        public bool AutomaticSwitchOff => Convert.ToBoolean(GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_STAIRCASE_FUNCTION).Value);

        /// <summary>
        /// The stored byte is cast straight to the enum, so a byte with no named member still
        /// yields an unnamed AssignedSafetyType value.
        /// </summary>
        public AssignedSafetyType SelectedSafetyAlarm1Type =>
            (AssignedSafetyType)(byte)GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_1).Value;


        public AssignedSafetyType SelectedSafetyAlarm2Type =>
            (AssignedSafetyType)(byte)GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_2).Value;

        public AssignedSafetyType SelectedSafetyAlarm3Type =>
            (AssignedSafetyType)(byte)GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_3).Value;

        public AssignedSafetyType SelectedSafetyAlarm4Type =>
            (AssignedSafetyType)(byte)GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_4).Value;

        public AssignedSafetyType SelectedSafetyAlarm5Type =>
            (AssignedSafetyType) (byte) GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_5).Value;

        public AssignedSafetyType SelectedSafetyAlarm6Type =>
            (AssignedSafetyType)(byte)GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_6).Value;

        public AssignedSafetyType SelectedSafetyAlarm7Type =>
            (AssignedSafetyType)(byte)GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_7).Value;

        public AssignedSafetyType SelectedSafetyAlarm8Type =>
            (AssignedSafetyType)(byte)GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_SELECTED_ALARM_8).Value;

        public bool IsForcedOperationEnabled => Convert.ToBoolean(GetParameter(NgfcSwitchParameterHandle.PID_JASSWITCH_ENABLE_FORCED_2BIT).Value);

        public bool IsSafety1Enabled =>Convert.ToBoolean(GetParameter(Handle.NgfcSwitchParameterHandle.PID_JASSWITCH_ENABLE_CHANNEL_ALARM_1).Value);

        public bool IsSafety2Enabled => Convert.ToBoolean(GetParameter(Handle.NgfcSwitchParameterHandle.PID_JASSWITCH_ENABLE_CHANNEL_ALARM_2).Value);


        #endregion

        #region Constructors

        public NgfcSwitch(List<ReadAllChannelParametersArgs> readAllChannelParametersArgs, Function function)
        {
            _parameters = new List<NgfcSwitchParameter>();
            // First throws on an empty list, and the channel is taken from the first batch only.
            ChannelIndex = readAllChannelParametersArgs.First().ChannelIndex;

            // Each description's Index is hex text, and the descriptions are sorted by that text.
            var xml = function.Parameters.All().OrderBy(x => x.Index).ToList();

            // Batches are put back in BatchIndex order and the first four bytes of each are
            // dropped before joining, so payloads [h,h,h,h,01] and [h,h,h,h,00,05] become the
            // single stream 01 00 05.
            var binary = readAllChannelParametersArgs.OrderBy(x => x.BatchIndex).Select(x => x.Data).Select(x => x.Skip(4))
                .SelectMany(x => x)
                .ToList();

            // All requested indexes from every batch, sorted ascending, so the smallest still
            // unmatched index is always at the front.
            var parameterIndexes = readAllChannelParametersArgs.Select(x => x.ParameterIndexes).SelectMany(x => x).OrderBy(x => x).ToList();

            foreach (var parameter in xml)
            {
                // A description is consumed only when its hex index equals the front requested
                // index; descriptions the device did not return are skipped without touching the
                // byte stream.
                if (parameterIndexes.FirstOrDefault() == Convert.ToByte(parameter.Index, 16))
                {
                    // The datapoint length is in bits, so 8 gives 1 byte, 16 gives 2 and 32 gives
                    // 4.
                    int length = parameter.ParameterInfo.DatapointTypeInfo.Length / 8;
                    // Enum.Parse throws if the described handle name is not a member of
                    // NgfcSwitchParameterHandle.
                    var dataPointTypeInfo = (NgfcSwitchParameterHandle) Enum.Parse(typeof(NgfcSwitchParameterHandle), parameter.ParameterInfo.Handle);


                    // A one-byte value is stored as the raw byte, while 2- and 4-byte values go
                    // through BigEndian.Create; any other length stores nothing.
                    if (length == 1 && binary.Count >= 1)
                    {
                        _parameters.Add(new NgfcSwitchParameter(dataPointTypeInfo, binary.First(), parameter.Index));
                    }

                    if (length == 2 && binary.Count >= 2)
                    {
                        var subbinary = binary.Take(length).ToList();
                        var combined = BigEndian.Create(subbinary[0], subbinary[1]);
                        _parameters.Add(new NgfcSwitchParameter(dataPointTypeInfo, combined, parameter.Index));
                    }

                    if (length == 4 && binary.Count >= 4)
                    {
                        var subbinary = binary.Take(length).ToList();
                        var combined = BigEndian.Create(subbinary[0], subbinary[1], subbinary[2], subbinary[3]);
                        _parameters.Add(new NgfcSwitchParameter(dataPointTypeInfo, combined, parameter.Index));
                    }

                    // The bytes are consumed even when no branch above matched, keeping the stream
                    // aligned with the next described parameter; with the stream 01 00 05 and
                    // lengths 1 then 2, the second parameter receives bytes 00 and 05.
                    binary = binary.Skip(length).ToList();
                    parameterIndexes = parameterIndexes.Skip(1).ToList();
                }
            }
        }

        #endregion

        #region IFunctionModel
        public NgfcSwitchParameter GetParameter(NgfcSwitchParameterHandle handle)
        {
            // Throws InvalidOperationException when the handle was not decoded, so every typed
            // property above does too.
            return _parameters.First(x => x.Handle == handle);
        }

        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters()
        {
            // Returns the internal list itself, in decoding order.
            return _parameters;
        }
        #endregion
    }
}
