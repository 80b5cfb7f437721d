/*
 * Greater-than test for two dependency-expression operands that always returns a Boolean-typed
 * Operand. Evaluate is an explicit interface implementation, reachable only through an IOperator
 * reference. It checks for two operands with OperandsUtil.CheckOperands and lets CalculateResult
 * compare first against second. Matching types compare in the width, signedness or single
 * precision their type implies. Differing types compare as Single when OperandsUtil.IsFloat holds
 * for both, and as Int64 otherwise.
 */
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
            OperandsUtil.CheckOperands(operands, OperandsCount, typeof(OperatorGreaterThan));
            return new Operand(OperandType.Boolean, this.CalculateResult(operands[0].Type, operands[1].Type, operands[0], operands[1]));
        }

        private bool CalculateResult(OperandType operandFirst, OperandType operandSecond, IOperand first, IOperand second)
        {
            // Mixed types go to the branches after the switch. If IsFloat fails for either type,
            // Convert.ToInt64 rounds to the nearest integer, so 2.6 against 2 compares as 3 > 2
            // and returns true. A UInt64 above Int64.MaxValue throws OverflowException on that
            // path.
            if (operandFirst == operandSecond)
            {
                switch (operandFirst)
                {
                    // Unsigned value kinds compare as UInt64, so a negative value makes
                    // Convert.ToUInt64 throw OverflowException instead of ranking below zero.
                    case OperandType.OperandParameterValueUnsigned:
                    case OperandType.OperandDeviceParameterValueUnsigned:
                    case OperandType.OperandChannelParameterValueUnsigned:
                        return Convert.ToUInt64(first.Value) > Convert.ToUInt64(second.Value);
                    // Signed kinds compare as Int64, so -1 > -5 is true here, while the same bits
                    // under an unsigned tag would throw.
                    case OperandType.OperandParameterValueSigned:
                    case OperandType.OperandDeviceParameterValueSigned:
                    case OperandType.OperandChannelParameterValueSigned:
                        return Convert.ToInt64(first.Value) > Convert.ToInt64(second.Value);
                    // Float16 kinds compare through Convert.ToSingle, and if either value is NaN,
                    // > is false in both orders.
                    case OperandType.OperandParameterValueFloat16:
                    case OperandType.OperandDeviceParameterValueFloat16:
                    case OperandType.OperandChannelParameterValueFloat16:
                        return Convert.ToSingle(first.Value) > Convert.ToSingle(second.Value);
                    case OperandType.OperandParameterKeyUnsigned:
                    case OperandType.OperandDeviceParameterKeyUnsigned:
                    case OperandType.OperandChannelParameterKeyUnsigned:
                        return Convert.ToUInt64(first.Value) > Convert.ToUInt64(second.Value);
                    case OperandType.OperandUnsignedLong:
                        return Convert.ToUInt64(first.Value) > Convert.ToUInt64(second.Value);
                    case OperandType.OperandUnsignedShort:
                        return Convert.ToUInt16(first.Value) > Convert.ToUInt16(second.Value);
                    case OperandType.OperandUnsignedByte:
                        return Convert.ToByte(first.Value) > Convert.ToByte(second.Value);
                    case OperandType.OperandSignedLong:
                        return Convert.ToInt64(first.Value) > Convert.ToInt64(second.Value);
                    case OperandType.OperandSignedShort:
                        return Convert.ToInt16(first.Value) > Convert.ToInt16(second.Value);
                    case OperandType.OperandSignedByte:
                        return Convert.ToSByte(first.Value) > Convert.ToSByte(second.Value);
                    case OperandType.OperandFloat16:
                        return Convert.ToSingle(first.Value) > Convert.ToSingle(second.Value);
                    case OperandType.OperandChannelType:
                        return Convert.ToByte(first.Value) > Convert.ToByte(second.Value);
                    // Matching types that are not listed, such as Boolean, are never greater and
                    // give false.
                    default:
                        return false;
                }
            }
            else if (OperandsUtil.IsFloat(operandFirst) && OperandsUtil.IsFloat(operandSecond))
                return Convert.ToSingle(first.Value) > Convert.ToSingle(second.Value);
            else
                return Convert.ToInt64(first.Value) > Convert.ToInt64(second.Value);
        }
    }
}
