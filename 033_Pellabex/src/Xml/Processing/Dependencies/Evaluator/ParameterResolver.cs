/*
 * Supplies the current value of a referenced operand by reading a channel's parameters through the
 * parameter services and picking the one whose index matches. The operand's Index and ChannelIndex
 * are hex strings parsed in base 16, so "1A" and "0x1A" both give 26. Only two operand types are
 * supported, and any other throws NotSupportedException.
 */
using System;
using System.Linq;
using Pellabex.Communication.Model.Parameters;
using Pellabex.Communication.Requests;
using Pellabex.Communication.Services;
using Pellabex.Communication.Services.Interfaces;
using Pellabex.Communication.Types;
using Pellabex.Models;
using Pellabex.Xml.Processing.Dependencies.Utils;

namespace Pellabex.Xml.Processing.Dependencies.Evaluator
{
    public class ParameterResolver : IParameterResolver
    {
        private readonly IRequestCreator _requestCreator;
        private readonly IParameterServices _parameterServices;

        public ParameterResolver(IRequestCreator requestCreator, IParameterServices parameterServices)
        {
            _requestCreator = requestCreator;
            _parameterServices = parameterServices;
        }

        public object Resolve(IOperand operand, ushort channelIndex, DeviceDescription deviceDescription)
        {
            if (operand.Type == OperandType.OperandParameterValueUnsigned)
            {
                // The function comes from the channel being checked, while the parameters are read
                // from the operand's own channel when one is given.
                Function function = DeviceDescriptionUtil.GetFunction(deviceDescription, channelIndex);

                // First throws InvalidOperationException if no parameter has the requested index.
                return _parameterServices.GetParametersForChannel( string.IsNullOrWhiteSpace(operand.ChannelIndex) ? channelIndex : Convert.ToUInt16(operand.ChannelIndex, 16), function.FunctionInfo.Handle)
                                         .First(x => x.Index == Convert.ToUInt16(operand.Index, 16)).Value;
            }
            if (operand.Type == OperandType.OperandChannelParameterValueUnsigned)
            {
                // Here the function comes from the operand's channel, parsed as a byte.
                Function function = DeviceDescriptionUtil.GetFunction(deviceDescription, Convert.ToByte(operand.ChannelIndex, 16));

                return _parameterServices.GetParametersForChannel(string.IsNullOrWhiteSpace(operand.ChannelIndex) ? channelIndex : Convert.ToUInt16(operand.ChannelIndex, 16), function.FunctionInfo.Handle)
                                         .First(x => x.Index == Convert.ToUInt16(operand.Index, 16)).Value;
            }

            throw new NotSupportedException();
        }
    }
}
