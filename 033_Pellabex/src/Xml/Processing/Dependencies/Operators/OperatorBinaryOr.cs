/*
 * Bitwise OR of two operands for dependency expressions. Evaluate passes the operands and an
 * expected count of two to OperandsUtil.CheckOperands, then gives both types and values to
 * CalculateResult. When the types match, the values are converted to the width and signedness that
 * type implies, and the result keeps that type tag. When they differ, both values are ORed as
 * Int64 and the result is tagged OperandSignedLong. Matching types outside the listed integer and
 * key kinds yield null.
 */
using Pellabex.Xml.Processing.Dependencies.Operands;
using Pellabex.Xml.Processing.Dependencies.Utils;
using System;
using System.Xml;

namespace Pellabex.Xml.Processing.Dependencies.Operators
{
    public class OperatorBinaryOr : IOperator
    {
        public OperatorType Type
        {
            get
            {
                return OperatorType.OperatorBinaryOr;
            }
        }

        public string NodeName
        {
            get
            {
                return "operatorBinaryOr";
            }
        }

        public int OperandsCount
        {
            get
            {
                return 2;
            }
        }

        public IOperand Evaluate(params IOperand[] operands)
        {
            // The count check runs before operands[0] and operands[1] are read, so indexing
            // happens only after the array has been checked against OperandsCount.
            OperandsUtil.CheckOperands(operands, OperandsCount, typeof(OperatorBinaryOr));
            return this.CalculateResult(operands[0].Type, operands[1].Type, operands[0], operands[1]);
        }

        private IOperand CalculateResult(OperandType operandFirst, OperandType operandSecond, IOperand first, IOperand second)
        {
            // Mixed types skip the switch and take the Int64 path below. For example,
            // UnsignedShort 0x0F with SignedLong 0x30 gives 0x3F tagged SignedLong. A UInt64 value
            // above Int64.MaxValue makes Convert.ToInt64 throw OverflowException there.
            if (operandFirst == operandSecond)
            {
                switch (operandFirst)
                {
                    // The parameter, device and channel variants of the unsigned value and key
                    // kinds all OR as UInt64. Convert.ToUInt64 throws OverflowException on a
                    // negative value such as -1.
                    case OperandType.OperandParameterValueUnsigned:
                        return new Operand(OperandType.OperandParameterValueUnsigned, Convert.ToUInt64(first.Value) | Convert.ToUInt64(second.Value));
                    case OperandType.OperandDeviceParameterValueUnsigned:
                        return new Operand(OperandType.OperandDeviceParameterValueUnsigned, Convert.ToUInt64(first.Value) | Convert.ToUInt64(second.Value));
                    case OperandType.OperandChannelParameterValueUnsigned:
                        return new Operand(OperandType.OperandChannelParameterValueUnsigned, Convert.ToUInt64(first.Value) | Convert.ToUInt64(second.Value));
                    // The signed value variants OR as Int64, so a negative value keeps its sign
                    // bits, e.g. -16 | 0x0F gives -1.
                    case OperandType.OperandParameterValueSigned:
                        return new Operand(OperandType.OperandParameterValueSigned, Convert.ToInt64(first.Value) | Convert.ToInt64(second.Value));
                    case OperandType.OperandChannelParameterValueSigned:
                        return new Operand(OperandType.OperandChannelParameterValueSigned, Convert.ToInt64(first.Value) | Convert.ToInt64(second.Value));
                    case OperandType.OperandDeviceParameterValueSigned:
                        return new Operand(OperandType.OperandDeviceParameterValueSigned, Convert.ToInt64(first.Value) | Convert.ToInt64(second.Value));
                    case OperandType.OperandParameterKeyUnsigned:
                        return new Operand(OperandType.OperandParameterKeyUnsigned, Convert.ToUInt64(first.Value) | Convert.ToUInt64(second.Value));
                    case OperandType.OperandChannelParameterKeyUnsigned:
                        return new Operand(OperandType.OperandChannelParameterKeyUnsigned, Convert.ToUInt64(first.Value) | Convert.ToUInt64(second.Value));
                    case OperandType.OperandDeviceParameterKeyUnsigned:
                        return new Operand(OperandType.OperandDeviceParameterKeyUnsigned, Convert.ToUInt64(first.Value) | Convert.ToUInt64(second.Value));
                    case OperandType.OperandUnsignedLong:
                        return new Operand(OperandType.OperandUnsignedLong, Convert.ToUInt64(first.Value) | Convert.ToUInt64(second.Value));
                    // C# promotes ushort, byte, short and sbyte to int before |. This case and the
                    // byte, signed short, signed byte and channel-type cases therefore store an
                    // int under the narrower type tag. For example, bytes 0xF0 | 0x3C give the int
                    // 0xFC.
                    case OperandType.OperandUnsignedShort:
                        return new Operand(OperandType.OperandUnsignedShort, Convert.ToUInt16(first.Value) | Convert.ToUInt16(second.Value));
                    case OperandType.OperandUnsignedByte:
                        return new Operand(OperandType.OperandUnsignedByte, Convert.ToByte(first.Value) | Convert.ToByte(second.Value));
                    case OperandType.OperandSignedLong:
                        return new Operand(OperandType.OperandSignedLong, Convert.ToInt64(first.Value) | Convert.ToInt64(second.Value));
                    case OperandType.OperandSignedShort:
                        return new Operand(OperandType.OperandSignedShort, Convert.ToInt16(first.Value) | Convert.ToInt16(second.Value));
                    // Convert.ToSByte accepts only -128 to 127, so a value of 200 throws
                    // OverflowException here.
                    case OperandType.OperandSignedByte:
                        return new Operand(OperandType.OperandSignedByte, Convert.ToSByte(first.Value) | Convert.ToSByte(second.Value));
                    case OperandType.OperandChannelType:
                        return new Operand(OperandType.OperandChannelType, Convert.ToByte(first.Value) | Convert.ToByte(second.Value));
                    // Matching types that are not listed, such as Boolean or the float kinds,
                    // produce null, so Evaluate returns no operand for them.
                    default:
                        return null;
                }
            }
            else
                return new Operand(OperandType.OperandSignedLong, Convert.ToInt64(first.Value) | Convert.ToInt64(second.Value));
        }
    }
}
