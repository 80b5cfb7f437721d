using Pellabex.Xml.Processing.Dependencies.Operands;
using Pellabex.Xml.Processing.Dependencies.Utils;
using System;
using System.Xml;

namespace Pellabex.Xml.Processing.Dependencies.Operators
{
    public class OperatorGreaterThan : IOperator
    {
        public OperatorType Type
        {
            get
            {
                return OperatorType.OperatorGreaterThan;
            }
        }

        public string NodeName
        {
            get
            {
                return "operatorGreaterThan";
            }
        }

        public int OperandsCount
        {
            get
            {
                return 2;
            }
        }

        IOperand IOperator.Evaluate(params IOperand[] operands)
        {
            OperandsUtil.CheckOperands(operands, ((IOperator)this).OperandsCount, typeof(OperatorGreaterThan));
            return (IOperand)new Operand(OperandType.Boolean, (object)this.CalculateResult(operands[0].Type, operands[1].Type, operands[0], operands[1]));
        }

        private bool CalculateResult(OperandType operandFirst, OperandType operandSecond, IOperand first, IOperand second)
        {
            if (operandFirst == operandSecond)
            {
                switch (operandFirst)
                {
                    case OperandType.OperandParameterValueUnsigned:
                    case OperandType.OperandDeviceParameterValueUnsigned:
                    case OperandType.OperandChannelParameterValueUnsigned:
                        return Convert.ToUInt64(first.Value) > Convert.ToUInt64(second.Value);
                    case OperandType.OperandParameterValueSigned:
                    case OperandType.OperandDeviceParameterValueSigned:
                    case OperandType.OperandChannelParameterValueSigned:
                        return Convert.ToInt64(first.Value) > Convert.ToInt64(second.Value);
                    case OperandType.OperandParameterValueFloat16:
                    case OperandType.OperandDeviceParameterValueFloat16:
                    case OperandType.OperandChannelParameterValueFloat16:
                        return (double)Convert.ToSingle(first.Value) > (double)Convert.ToSingle(second.Value);
                    case OperandType.OperandParameterKeyUnsigned:
                    case OperandType.OperandDeviceParameterKeyUnsigned:
                    case OperandType.OperandChannelParameterKeyUnsigned:
                        return Convert.ToUInt64(first.Value) > Convert.ToUInt64(second.Value);
                    case OperandType.OperandUnsignedLong:
                        return Convert.ToUInt64(first.Value) > Convert.ToUInt64(second.Value);
                    case OperandType.OperandUnsignedShort:
                        return (int)Convert.ToUInt16(first.Value) > (int)Convert.ToUInt16(second.Value);
                    case OperandType.OperandUnsignedByte:
                        return (int)Convert.ToByte(first.Value) > (int)Convert.ToByte(second.Value);
                    case OperandType.OperandSignedLong:
                        return Convert.ToInt64(first.Value) > Convert.ToInt64(second.Value);
                    case OperandType.OperandSignedShort:
                        return (int)Convert.ToInt16(first.Value) > (int)Convert.ToInt16(second.Value);
                    case OperandType.OperandSignedByte:
                        return (int)Convert.ToSByte(first.Value) > (int)Convert.ToSByte(second.Value);
                    case OperandType.OperandFloat16:
                        return (double)Convert.ToSingle(first.Value) > (double)Convert.ToSingle(second.Value);
                    case OperandType.OperandChannelType:
                        return (int)Convert.ToByte(first.Value) > (int)Convert.ToByte(second.Value);
                    default:
                        return false;
                }
            }
            else if (OperandsUtil.IsFloat(operandFirst) && OperandsUtil.IsFloat(operandSecond))
                return (double)Convert.ToSingle(first.Value) > (double)Convert.ToSingle(second.Value);
            else
                return Convert.ToInt64(first.Value) > Convert.ToInt64(second.Value);
        }
    }
}
