/*
 * Helpers for dependency operands: operand-count checks, conversion of operand text into a typed
 * value, and classification of operand kinds. ParseValue reads integer kinds as hexadecimal and
 * float kinds as decimal text, and returns the result boxed as object. IsReferencedOperand and
 * IsFloat are pure predicates over OperandType.
 */
using System;

namespace Pellabex.Xml.Processing.Dependencies.Utils
{
	public static class OperandsUtil
	{
		/// <summary>
		/// Throws unless exactly expectedCount operands are given. The Length &lt; 1 test also
		/// rejects an empty array when expectedCount is 0. operatorType is used only for its Name
		/// in the message.
		/// </summary>
		public static void CheckOperands(IOperand[] operands, int expectedCount, Type operatorType)
		{
			if (operands == null || operands.Length < 1 || operands.Length != expectedCount)
				throw new ArgumentException("Invalid operands count for operator " + operatorType.Name);
		}

		/// <summary>
		/// Same rule for bool arrays: passing three values with expectedCount 2 throws
		/// ArgumentException.
		/// </summary>
		public static void CheckOperands(bool[] operands, int expectedCount, Type operatorType)
		{
			if (operands == null || operands.Length < 1 || operands.Length != expectedCount)
				throw new ArgumentException("Invalid operands count for operator " + operatorType.Name);
		}

		/// <summary>
		/// Integer kinds use Convert's base-16 overloads, which allow a 0x prefix, so "0x1F" gives
		/// 31. Signed kinds read the digits as two's complement of their own width. "FF" as
		/// OperandSignedByte and "FFFF" as OperandSignedShort both give -1, while "FF" as
		/// OperandSignedLong gives 255. Float kinds use Convert.ToSingle, which parses decimal text
		/// in the current culture, not hex.
		/// </summary>
		public static object ParseValue(OperandType operandType, string valueToParse)
		{
			switch (operandType)
			{
				case OperandType.OperandParameterValueUnsigned:
					return Convert.ToUInt64(valueToParse, 16);
				case OperandType.OperandDeviceParameterValueUnsigned:
					return Convert.ToUInt64(valueToParse, 16);
				case OperandType.OperandChannelParameterValueUnsigned:
					return Convert.ToUInt64(valueToParse, 16);
				case OperandType.OperandParameterValueSigned:
					return Convert.ToInt64(valueToParse, 16);
				case OperandType.OperandDeviceParameterValueSigned:
					return Convert.ToInt64(valueToParse, 16);
				case OperandType.OperandChannelParameterValueSigned:
					return Convert.ToInt64(valueToParse, 16);
				case OperandType.OperandParameterValueFloat16:
					return Convert.ToSingle(valueToParse);
				case OperandType.OperandDeviceParameterValueFloat16:
					return Convert.ToSingle(valueToParse);
				case OperandType.OperandChannelParameterValueFloat16:
					return Convert.ToSingle(valueToParse);
				case OperandType.OperandParameterKeyUnsigned:
					return Convert.ToUInt64(valueToParse, 16);
				case OperandType.OperandDeviceParameterKeyUnsigned:
					return Convert.ToUInt64(valueToParse, 16);
				case OperandType.OperandChannelParameterKeyUnsigned:
					return Convert.ToUInt64(valueToParse, 16);
				case OperandType.OperandUnsignedLong:
					return Convert.ToUInt64(valueToParse, 16);
				case OperandType.OperandUnsignedShort:
					return Convert.ToUInt16(valueToParse, 16);
				case OperandType.OperandUnsignedByte:
					return Convert.ToByte(valueToParse, 16);
				case OperandType.OperandSignedLong:
					return Convert.ToInt64(valueToParse, 16);
				case OperandType.OperandSignedShort:
					return Convert.ToInt16(valueToParse, 16);
				case OperandType.OperandSignedByte:
					return Convert.ToSByte(valueToParse, 16);
				case OperandType.OperandFloat16:
					return Convert.ToSingle(valueToParse);
				case OperandType.OperandChannelType:
					return Convert.ToByte(valueToParse, 16);
				// OperandDeviceFlavor has no case above, so it yields null like any other unlisted
				// value instead of throwing.
				default:
					return null;
			}
			
		}

		/// <summary>
		/// Returns true for the value and key kinds of parameter, device parameter and channel
		/// parameter, plus OperandChannelType. The plain Unsigned/Signed Long/Short/Byte kinds,
		/// OperandFloat16 and OperandDeviceFlavor return false.
		/// </summary>
		public static bool IsReferencedOperand(OperandType operandType)
		{
			if (operandType == OperandType.OperandParameterValueUnsigned ||
			    operandType == OperandType.OperandDeviceParameterValueUnsigned ||
			    operandType == OperandType.OperandChannelParameterValueUnsigned ||
			    operandType == OperandType.OperandParameterValueSigned ||
			    operandType == OperandType.OperandDeviceParameterValueSigned ||
			    operandType == OperandType.OperandChannelParameterValueSigned ||
			    operandType == OperandType.OperandParameterValueFloat16 ||
			    operandType == OperandType.OperandDeviceParameterValueFloat16 ||
			    operandType == OperandType.OperandChannelParameterValueFloat16 ||
			    operandType == OperandType.OperandParameterKeyUnsigned ||
			    operandType == OperandType.OperandDeviceParameterKeyUnsigned ||
			    operandType == OperandType.OperandChannelParameterKeyUnsigned ||
			    operandType == OperandType.OperandChannelType)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// True for the three Float16 value kinds and OperandFloat16, which are exactly the cases
		/// ParseValue converts with Convert.ToSingle.
		/// </summary>
		public static bool IsFloat(OperandType operandType)
		{
			return operandType == OperandType.OperandParameterValueFloat16 ||
			       operandType == OperandType.OperandDeviceParameterValueFloat16 ||
			       operandType == OperandType.OperandChannelParameterValueFloat16 ||
			       operandType == OperandType.OperandFloat16;
		}
	}
}
