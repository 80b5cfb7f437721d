using Pellabex.Xml.Processing.Dependencies.Operands;
using Pellabex.Xml.Processing.Dependencies.Utils;
using System;
using System.Xml;

namespace Pellabex.Xml.Processing.Dependencies.Operators
{
    public class OperatorBinaryNot : IOperator
    {
        public OperatorType Type
        {
            get
            {
                return OperatorType.OperatorBinaryNot;
            }
        }

        public string NodeName
        {
            get
            {
                return "operatorBinaryNot";
            }
        }

        public int OperandsCount
        {
            get
            {
                return 1;
            }
        }

        public IOperand Evaluate(params IOperand[] operands)
        {
            OperandsUtil.CheckOperands(operands, ((IOperator)this).OperandsCount, typeof(OperatorBinaryNot));
            OperandType type = operands[0].Type;
            return this.CalculateResult(type, operands[0]);
        }

        private IOperand CalculateResult(OperandType type, IOperand first)
        {
            switch (type)
            {
                case OperandType.OperandParameterValueUnsigned:
                    return new Operand(OperandType.OperandParameterValueUnsigned, (object)~Convert.ToUInt64(first.Value));
                case OperandType.OperandDeviceParameterValueUnsigned:
                    return new Operand(OperandType.OperandDeviceParameterValueUnsigned, (object)~Convert.ToUInt64(first.Value));
                case OperandType.OperandChannelParameterValueUnsigned:
                    return new Operand(OperandType.OperandChannelParameterValueUnsigned, (object)~Convert.ToUInt64(first.Value));
                case OperandType.OperandParameterValueSigned:
                    return new Operand(OperandType.OperandParameterValueSigned, (object)~Convert.ToInt64(first.Value));
                case OperandType.OperandChannelParameterValueSigned:
                    return new Operand(OperandType.OperandChannelParameterValueSigned, (object)~Convert.ToInt64(first.Value));
                case OperandType.OperandDeviceParameterValueSigned:
                    return new Operand(OperandType.OperandDeviceParameterValueSigned, (object)~Convert.ToInt64(first.Value));
                case OperandType.OperandParameterKeyUnsigned:
                    return new Operand(OperandType.OperandParameterKeyUnsigned, (object)~Convert.ToUInt64(first.Value));
                case OperandType.OperandChannelParameterKeyUnsigned:
                    return new Operand(OperandType.OperandChannelParameterKeyUnsigned, (object)~Convert.ToUInt64(first.Value));
                case OperandType.OperandDeviceParameterKeyUnsigned:
                    return new Operand(OperandType.OperandDeviceParameterKeyUnsigned, (object)~Convert.ToUInt64(first.Value));
                case OperandType.OperandUnsignedLong:
                    return new Operand(OperandType.OperandUnsignedLong, (object)~Convert.ToUInt64(first.Value));
                case OperandType.OperandUnsignedShort:
                    return new Operand(OperandType.OperandUnsignedShort, (object)(ushort)~Convert.ToUInt16(first.Value));
                case OperandType.OperandUnsignedByte:
                    return new Operand(OperandType.OperandUnsignedByte, (object)(byte)~Convert.ToByte(first.Value));
                case OperandType.OperandSignedLong:
                    return new Operand(OperandType.OperandSignedLong, (object)~Convert.ToInt64(first.Value));
                case OperandType.OperandSignedShort:
                    return new Operand(OperandType.OperandSignedShort, (object)(short)~Convert.ToInt16(first.Value));
                case OperandType.OperandSignedByte:
                    return new Operand(OperandType.OperandSignedByte, (object)(sbyte)~Convert.ToSByte(first.Value));
                case OperandType.OperandChannelType:
                    return new Operand(OperandType.OperandChannelType, (object)(byte)~Convert.ToByte(first.Value));
                default:
                    return (IOperand)null;
            }
        }
    }
}
