/*
 * Holds the logic parameters of one channel, filled asynchronously rather than at construction.
 * The constructor subscribes to the service's ChannelParametersEvent. The handler ignores other
 * channels, decodes a packed big-endian value stream using the bit lengths in the function's
 * parameter definitions, replaces any earlier values by handle and then raises NgfcLogicUpdated.
 * The typed properties read stored values by handle through GetParameter, which throws until that
 * parameter has arrived, so callers check the Is...Loaded members or IsThresholdLoadeed first.
 */
using Pellabex.Communication.Model;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Utils;
using Pellabex.Models;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Model.Parameters;
using Extension.NGFC.Communication.Services.Interfaces;
using Extension.NGFC.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Model
{
    public class NgfcLogic : IParameterModelBase<NgfcLogicParameter, NgfcLogicParameterHandle>
    {
        /// <summary>
        /// Source of ChannelParametersEvent; the subscription is made in the constructor.
        /// </summary>
        private readonly INgfcLogicService _ngfcLogicService;

        /// <summary>
        /// Definitions used to map each received parameter index to its handle and to the byte
        /// width of its value.
        /// </summary>
        private readonly Function _function;

        private readonly int _operationsPerChannel;

        /// <summary>
        /// Current decoded values, kept at one entry per handle because the handler removes the old
        /// entry before adding the new one.
        /// </summary>
        private List<NgfcLogicParameter> _parameters { get; }

        public ushort ChannelIndex { get; }

        /// <summary>
        /// Each typed property looks the value up by handle on every read, so reading before the
        /// matching parameter has been received throws from First.
        /// </summary>
        public FunctionLogicMode FunctionLogicMode => (FunctionLogicMode)(byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_FUNCTION_LOGIC).Value;

        public ThresholdType ThresholdType => (ThresholdType)(byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_TYPE).Value;

        public byte UpperThreshold1 => (byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_1_HIGH).Value;

        public byte LowerThreshold1 => (byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_1_LOW).Value;

        public byte UpperThreshold2 => (byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_2_HIGH).Value;

        public byte LowerThreshold2 => (byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_2_LOW).Value;

        /// <summary>
        /// The cast type must match how the handler decoded this handle: 8-bit definitions are
        /// stored as byte, 16-bit as ushort and 32-bit as uint.
        /// </summary>
        public ushort UpperThreshold3 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_3_HIGH).Value;

        public ushort LowerThreshold3 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_3_LOW).Value;

        public ushort UpperThreshold4 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_4_HIGH).Value;

        public ushort LowerThreshold4 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_4_LOW).Value;

        public uint UpperThreshold5 => (uint)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_5_HIGH).Value;

        public uint LowerThreshold5 => (uint)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_5_LOW).Value;

        public uint UpperThreshold6 => (uint)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_6_HIGH).Value;

        public uint LowerThreshold6 => (uint)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_6_LOW).Value;

        public ushort UpperThreshold7 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_7_HIGH).Value;

        public ushort LowerThreshold7 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_7_LOW).Value;

        public ushort UpperThreshold8 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_8_HIGH).Value;

        public ushort LowerThreshold8 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_8_LOW).Value;

        public ushort UpperThreshold9 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_9_HIGH).Value;

        public ushort LowerThreshold9 => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_9_LOW).Value;

        public uint UpperThreshold10 => (uint)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_10_HIGH).Value;

        public uint LowerThreshold10 => (uint)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_10_LOW).Value;

        public uint UpperThreshold11 => (uint)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_11_HIGH).Value;

        public uint LowerThreshold11 => (uint)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_11_LOW).Value;

        public byte UpperThreshold12 => (byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_12_HIGH).Value;

        public byte LowerThreshold12 => (byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_12_LOW).Value;

        public ThresholdResult ResultIfUpperThresholdIsExceeded => (ThresholdResult)(byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_SEND_THRESHOLD_HIGH).Value;

        public ushort MinDurationOfOvershoot => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_TIME_THRESHOLD_HIGH).Value;

        public ThresholdResult ResultIfLowerThresholdIsDroppedBelow => (ThresholdResult)(byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_SEND_THRESHOLD_LOW).Value;

        public ushort MinDurationOfUndershoot => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_TIME_THRESHOLD_LOW).Value;

        public byte IsMonitorRangeBetweenThresholdsActive => (byte)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_IN_BETWEEN_ACTIVE).Value;

        public ushort MinimumDwellTimeBetweenThresholds => (ushort)GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_TIME_THRESHOLD_MIDDLE).Value;

        /// <summary>
        /// Convert.ToBoolean turns any nonzero stored value into true and zero into false.
        /// </summary>
        public bool IsChangeThresholdMireRenActive => Convert.ToBoolean(GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_CHANGE_THRESHOLD_MIREREN_TOOL).Value);

        public bool IsInverResult => Convert.ToBoolean(GetParameter(NgfcLogicParameterHandle.PID_JASLOGIC_INVERT).Value);

        /// <summary>
        /// Only some parameters have a loaded flag here; thresholds are checked in pairs through
        /// IsThresholdLoadeed.
        /// </summary>
        public bool IsThresholdTypeLoaded => IsParameterLoaded(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_TYPE);

        public bool IsResultIfUpperThresholdIsExceededLoaded => IsParameterLoaded(NgfcLogicParameterHandle.PID_JASLOGIC_SEND_THRESHOLD_HIGH);
        public bool IsMinDurationOfOvershootLoaded => IsParameterLoaded(NgfcLogicParameterHandle.PID_JASLOGIC_TIME_THRESHOLD_HIGH);

        public bool IsResultIfLowerThresholdIsDroppedBelowLoaded => IsParameterLoaded(NgfcLogicParameterHandle.PID_JASLOGIC_SEND_THRESHOLD_LOW);

        public bool IsMinDurationOfUndershootLoaded => IsParameterLoaded(NgfcLogicParameterHandle.PID_JASLOGIC_TIME_THRESHOLD_LOW);

        public bool IsMonitorRangeBetweenThresholdsActiveLoaded => IsParameterLoaded(NgfcLogicParameterHandle.PID_JASLOGIC_THRESHOLD_IN_BETWEEN_ACTIVE);

        public bool IsMinimumDwellTimeBetweenThresholdsLoaded => IsParameterLoaded(NgfcLogicParameterHandle.PID_JASLOGIC_TIME_THRESHOLD_MIDDLE);

        public bool IsInvertResultLoaded => IsParameterLoaded(NgfcLogicParameterHandle.PID_JASLOGIC_INVERT);

        /// <summary>
        /// Raised with true at the end of each handled event for this channel, including when some
        /// values in it were too short to decode.
        /// </summary>
        public event EventHandler<bool> NgfcLogicUpdated;

        public NgfcLogic(INgfcLogicService ngfcLogicService, Function function, ushort channelIndex, int operationsPerChannel)
        {
            _parameters = new List<NgfcLogicParameter>();
            ChannelIndex = channelIndex;
            _ngfcLogicService = ngfcLogicService;
            _function = function;
            _operationsPerChannel = operationsPerChannel;
            // From here on the instance receives events for every channel and filters them itself
            // in the handler.
            _ngfcLogicService.ChannelParametersEvent += NgfcLogicService_ChannelParametersEvent;
        }

        private void NgfcLogicService_ChannelParametersEvent(object sender, ReadAllChannelParametersArgs readAllChannelParametersArgs)
        {
            // Events for other channels are dropped before any parsing.
            if (readAllChannelParametersArgs.ChannelIndex != ChannelIndex)
            {
                return;
            }
            List<Pellabex.Models.IParameter> functionParameters = _function.Parameters.All().ToList();
            List<byte> parameterIndexes = readAllChannelParametersArgs.ParameterIndexes.ToList();
            // The first four bytes of Data are a header; the rest are values packed back to back
            // in the same order as ParameterIndexes.
            List<byte> parameterData = readAllChannelParametersArgs.Data.Skip(4).ToList();
            for (int i = 0; i < parameterIndexes.Count(); i++)
            {
                byte parameterIndex = parameterIndexes[i];
                // Definition indexes are hex text, so "1A" matches a received index of 26; First
                // throws if no definition matches the received index.
                Pellabex.Models.IParameter parameter = functionParameters.First(x => Convert.ToByte(x.Index, 16) == parameterIndex);
                // Enum.Parse throws if the definition's handle name is not a member of
                // NgfcLogicParameterHandle.
                NgfcLogicParameterHandle handle = (NgfcLogicParameterHandle)Enum.Parse(typeof(NgfcLogicParameterHandle), parameter.ParameterInfo.Handle);
                // Removing first lets a re-read replace the value. If the data below turns out too
                // short, the handle stays removed and reads as not loaded.
                _parameters.RemoveAll(x => x.Handle == handle);
                // Bit length to bytes, for example 16 bits gives 2. Lengths other than 8, 16 or 32
                // add no entry but still consume bytes below.
                int byteLength = parameter.ParameterInfo.DatapointTypeInfo.Length / 8;
                if (byteLength == 1 && parameterData.Count >= 1)
                {
                    _parameters.Add(new NgfcLogicParameter(handle, parameterData.First(), parameter.Index));
                }
                if (byteLength == 2 && parameterData.Count >= 2)
                {
                    List<byte> ushortBytes = parameterData.Take(byteLength).ToList();
                    // Big-endian: bytes 0x01, 0x2C give 300.
                    ushort ushortValue = Pellabex.Utils.BigEndian.Create(ushortBytes[0], ushortBytes[1]);
                    _parameters.Add(new NgfcLogicParameter(handle, ushortValue, parameter.Index));
                }
                if (byteLength == 4 && parameterData.Count >= 4)
                {
                    List<byte> uintBytes = parameterData.Take(byteLength).ToList();
                    uint uintValue = Pellabex.Utils.BigEndian.Create(uintBytes[0], uintBytes[1], uintBytes[2], uintBytes[3]);
                    _parameters.Add(new NgfcLogicParameter(handle, uintValue, parameter.Index));
                }
                // The cursor moves past this value whether or not it was stored; skipping beyond
                // the end just leaves an empty list.
                parameterData = parameterData.Skip(byteLength).ToList();
            }
            this.NgfcLogicUpdated?.Invoke(this, true);
        }

        /// <summary>
        /// Throws InvalidOperationException when the handle has not been loaded yet.
        /// </summary>
        public NgfcLogicParameter GetParameter(NgfcLogicParameterHandle handle)
        {
            return _parameters.First(x => x.Handle == handle);
        }

        public bool IsParameterLoaded(NgfcLogicParameterHandle ngfcLogicParameterHandle)
        {
            // Use this before GetParameter or a typed property to avoid that exception.
            return _parameters.Any(x => x.Handle == ngfcLogicParameterHandle);
        }

        /// <summary>
        /// Builds both handle names from the number, so 3 checks PID_JASLOGIC_THRESHOLD_3_HIGH and
        /// _3_LOW. Enum.Parse throws for a number with no matching member.
        /// </summary>
        public bool IsThresholdLoadeed(int threshold)
        {
            NgfcLogicParameterHandle highThresholdHandle = (NgfcLogicParameterHandle)Enum.Parse(typeof(NgfcLogicParameterHandle), $"PID_JASLOGIC_THRESHOLD_{threshold}_HIGH");
            NgfcLogicParameterHandle lowThresholdHandle = (NgfcLogicParameterHandle)Enum.Parse(typeof(NgfcLogicParameterHandle), $"PID_JASLOGIC_THRESHOLD_{threshold}_LOW");
            // True only when both bounds are present; one bound alone gives false.
            if (IsParameterLoaded(highThresholdHandle) && IsParameterLoaded(lowThresholdHandle))
            {
                return true;
            }
            return false;
        }

        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters()
        {
            // Returns the live list rather than a copy, so later channel events change what it
            // yields.
            return _parameters;
        }
    }
}
