/*
 * Bitwise complement of a single operand for dependency expressions. Evaluate passes the operands
 * and an expected count of one to OperandsUtil.CheckOperands, reads the first operand's type and
 * lets CalculateResult switch on it. Each listed type is converted to the integer width its type
 * implies, complemented, and returned under the same type tag. Any other type returns null.
 */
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
            OperandsUtil.CheckOperands(operands, OperandsCount, typeof(OperatorBinaryNot));
            // Only operands[0] is used, so the result type always comes from the single operand.
            OperandType type = operands[0].Type;
            return this.CalculateResult(type, operands[0]);
        }

        private IOperand CalculateResult(OperandType type, IOperand first)
        {
            switch (type)
            {
                // The 64-bit kinds need no cast because ~ on ulong and long keeps the operand
                // type. For example, ~0UL is UInt64.MaxValue and ~0L is -1. Convert.ToUInt64
                // throws OverflowException if an unsigned kind holds a negative value.
                case OperandType.OperandParameterValueUnsigned:
                    return new Operand(OperandType.OperandParameterValueUnsigned, ~Convert.ToUInt64(first.Value));
                case OperandType.OperandDeviceParameterValueUnsigned:
                    return new Operand(OperandType.OperandDeviceParameterValueUnsigned, ~Convert.ToUInt64(first.Value));
                case OperandType.OperandChannelParameterValueUnsigned:
                    return new Operand(OperandType.OperandChannelParameterValueUnsigned, ~Convert.ToUInt64(first.Value));
                case OperandType.OperandParameterValueSigned:
                    return new Operand(OperandType.OperandParameterValueSigned, ~Convert.ToInt64(first.Value));
                case OperandType.OperandChannelParameterValueSigned:
                    return new Operand(OperandType.OperandChannelParameterValueSigned, ~Convert.ToInt64(first.Value));
                case OperandType.OperandDeviceParameterValueSigned:
                    return new Operand(OperandType.OperandDeviceParameterValueSigned, ~Convert.ToInt64(first.Value));
                case OperandType.OperandParameterKeyUnsigned:
                    return new Operand(OperandType.OperandParameterKeyUnsigned, ~Convert.ToUInt64(first.Value));
                case OperandType.OperandChannelParameterKeyUnsigned:
                    return new Operand(OperandType.OperandChannelParameterKeyUnsigned, ~Convert.ToUInt64(first.Value));
                case OperandType.OperandDeviceParameterKeyUnsigned:
                    return new Operand(OperandType.OperandDeviceParameterKeyUnsigned, ~Convert.ToUInt64(first.Value));
                case OperandType.OperandUnsignedLong:
                    return new Operand(OperandType.OperandUnsignedLong, ~Convert.ToUInt64(first.Value));
                // ~ promotes ushort, byte, short and sbyte to int, so the cast back keeps the
                // narrow width. For a ushort 0, ~ gives the int -1 and (ushort) turns it into
                // 65535.
                case OperandType.OperandUnsignedShort:
                    return new Operand(OperandType.OperandUnsignedShort, (ushort)~Convert.ToUInt16(first.Value));
                // For a byte 0x0F, ~ gives the int -16 and (byte) wraps it to 0xF0 (240). The
                // channel-type case below works the same way.
                case OperandType.OperandUnsignedByte:
                    return new Operand(OperandType.OperandUnsignedByte, (byte)~Convert.ToByte(first.Value));
                case OperandType.OperandSignedLong:
                    return new Operand(OperandType.OperandSignedLong, ~Convert.ToInt64(first.Value));
                case OperandType.OperandSignedShort:
                    return new Operand(OperandType.OperandSignedShort, (short)~Convert.ToInt16(first.Value));
                // For an sbyte, the result always fits after the cast, e.g. 5 becomes -6.
                case OperandType.OperandSignedByte:
                    return new Operand(OperandType.OperandSignedByte, (sbyte)~Convert.ToSByte(first.Value));
                case OperandType.OperandChannelType:
                    return new Operand(OperandType.OperandChannelType, (byte)~Convert.ToByte(first.Value));
                // The float kinds, Boolean and any other unlisted type return null, because a
                // complement is only produced here for the integer and key kinds.
                default:
                    return null;
            }
        }
    }
}
