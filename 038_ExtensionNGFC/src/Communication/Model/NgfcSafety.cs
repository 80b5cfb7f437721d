/*
 * Builds the safety parameter set of one channel from raw read responses. The function's parameter
 * definitions are walked in index order and matched against the sorted parameter indexes that were
 * reported. Each match takes its value from the front of the concatenated response bytes. The
 * eight SafetyActivated properties then read their handles back through GetParameter.
 */
using Pellabex.Communication.Model;
using Pellabex.Communication.Responses.Parameters;
using Pellabex.Models;
using Pellabex.Utils;
using Extension.NGFC.Communication.Model.Handle;
using Extension.NGFC.Communication.Model.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Extension.NGFC.Communication.Model
{
    public class NgfcSafety : IParameterModelBase<NgfcSafetyParameter, NgfcSafetyParameterHandle>
    {
        private List<NgfcSafetyParameter> _parameters { get; }

        public ushort ChannelIndex { get; }

        /// <summary>
        /// Every SafetyActivated property throws if its handle was not filled in by the
        /// constructor, because GetParameter uses First.
        /// </summary>
        public bool SafetyActivated1 => Convert.ToBoolean(GetParameter(NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_ACTIVATED_1).Value);

        public bool SafetyActivated2 => Convert.ToBoolean(GetParameter(NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_ACTIVATED_2).Value);

        public bool SafetyActivated3 => Convert.ToBoolean(GetParameter(NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_ACTIVATED_3).Value);

        public bool SafetyActivated4 => Convert.ToBoolean(GetParameter(NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_ACTIVATED_4).Value);

        public bool SafetyActivated5 => Convert.ToBoolean(GetParameter(NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_ACTIVATED_5).Value);

        public bool SafetyActivated6 => Convert.ToBoolean(GetParameter(NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_ACTIVATED_6).Value);

        public bool SafetyActivated7 => Convert.ToBoolean(GetParameter(NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_ACTIVATED_7).Value);

        public bool SafetyActivated8 => Convert.ToBoolean(GetParameter(NgfcSafetyParameterHandle.PID_JASSAFETY_SAFETY_ACTIVATED_8).Value);

        public NgfcSafety(List<ReadAllChannelParametersArgs> readAllChannelParametersArgs, Function function)
        {
            _parameters = new List<NgfcSafetyParameter>();
            // The channel index comes from the first response alone, and an empty list throws
            // here.
            ChannelIndex = readAllChannelParametersArgs.First().ChannelIndex;

            var parameters = function.Parameters.All().OrderBy(x => x.Index).ToList();
            // Payloads are joined in batch order after dropping the first 4 bytes of each, so the
            // bytes line up with definitions taken in ascending index order.
            var parameterData = readAllChannelParametersArgs.OrderBy(x => x.BatchIndex).Select(x => x.Data).Select(x => x.Skip(4)).SelectMany(x => x).ToList();
            var parameterIndexes = readAllChannelParametersArgs.Select(x => x.ParameterIndexes).SelectMany(x => x).OrderBy(x => x).ToList();

            foreach (var parameter in parameters)
            {
                // Definition indexes are hex strings, so "0A" matches a reported index of 10; only
                // the lowest index still unconsumed is compared.
                if (parameterIndexes.FirstOrDefault() == Convert.ToByte(parameter.Index, 16))
                {
                    // The type length is in bits, so a 16-bit type takes 2 bytes.
                    var length = parameter.ParameterInfo.DatapointTypeInfo.Length / 8;
                    var handle = (NgfcSafetyParameterHandle)Enum.Parse(typeof(NgfcSafetyParameterHandle), parameter.ParameterInfo.Handle);

                    // Only lengths 1, 2 and 4 with enough bytes left produce a parameter;
                    // otherwise nothing is added for this index.
                    if (length == 1 && parameterData.Count >= 1)
                    {
                        _parameters.Add(new NgfcSafetyParameter(handle, parameterData.First(), parameter.Index));
                    }

                    if (length == 2 && parameterData.Count >= 2)
                    {
                        var dataBytes = parameterData.Take(length).ToList();
                        var data = BigEndian.Create(dataBytes[0], dataBytes[1]);
                        _parameters.Add(new NgfcSafetyParameter(handle, data, parameter.Index));
                    }

                    if (length == 4 && parameterData.Count >= 4)
                    {
                        var dataBytes = parameterData.Take(length).ToList();
                        var data = BigEndian.Create(dataBytes[0], dataBytes[1], dataBytes[2], dataBytes[3]);
                        _parameters.Add(new NgfcSafetyParameter(handle, data, parameter.Index));
                    }

                    // The bytes and the index are consumed even when no parameter was added, which
                    // keeps later values aligned.
                    parameterData = parameterData.Skip(length).ToList();
                    parameterIndexes = parameterIndexes.Skip(1).ToList();
                }
            }
        }

        public NgfcSafetyParameter GetParameter(NgfcSafetyParameterHandle handle)
        {
            // Throws InvalidOperationException when no parameter has this handle.
            return _parameters.First(x => x.Handle == handle);
        }

        public IEnumerable<Pellabex.Communication.Model.Parameters.IParameter> GetParameters()
        {
            return _parameters;
        }
    }
}
