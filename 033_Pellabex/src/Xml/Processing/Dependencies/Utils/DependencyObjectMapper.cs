/*
 * Translates the operand and operator element names found in the XML into OperandType and
 * OperatorType values. Each method is a plain switch on the exact string, so matching is
 * case-sensitive: "OperandFloat16" with a capital O is rejected. A name that is not listed,
 * including null, falls to the default branch and throws ArgumentException. No fallback value is
 * ever returned.
 */
using System;

namespace Pellabex.Xml.Processing.Dependencies.Utils
{
	public static class DependencyObjectMapper
	{
		/// <summary>
		/// Maps one operand element name to its enum value. The parameter, device-parameter and
		/// channel-parameter forms of each value and key kind have separate names, so
		/// "operandChannelParameterValueSigned" maps only to
		/// OperandType.OperandChannelParameterValueSigned.
		/// </summary>
		public static OperandType MapOperandName(string opernandName)
		{
			switch (opernandName)
			{
				case "operandParameterValueUnsigned":
					return OperandType.OperandParameterValueUnsigned;
				case "operandDeviceParameterValueUnsigned":
					return OperandType.OperandDeviceParameterValueUnsigned;
				case "operandChannelParameterValueUnsigned":
					return OperandType.OperandChannelParameterValueUnsigned;
				case "operandParameterValueSigned":
					return OperandType.OperandParameterValueSigned;
				case "operandDeviceParameterValueSigned":
					return OperandType.OperandDeviceParameterValueSigned;
				case "operandChannelParameterValueSigned":
					return OperandType.OperandChannelParameterValueSigned;
				case "operandParameterValueFloat16":
					return OperandType.OperandParameterValueFloat16;
				case "operandDeviceParameterValueFloat16":
					return OperandType.OperandDeviceParameterValueFloat16;
				case "operandChannelParameterValueFloat16":
					return OperandType.OperandChannelParameterValueFloat16;
				case "operandParameterKeyUnsigned":
					return OperandType.OperandParameterKeyUnsigned;
				case "operandDeviceParameterKeyUnsigned":
					return OperandType.OperandDeviceParameterKeyUnsigned;
				case "operandChannelParameterKeyUnsigned":
					return OperandType.OperandChannelParameterKeyUnsigned;
				case "operandUnsignedLong":
					return OperandType.OperandUnsignedLong;
				case "operandUnsignedShort":
					return OperandType.OperandUnsignedShort;
				case "operandUnsignedByte":
					return OperandType.OperandUnsignedByte;
				case "operandSignedLong":
					return OperandType.OperandSignedLong;
				case "operandSignedShort":
					return OperandType.OperandSignedShort;
				case "operandSignedByte":
					return OperandType.OperandSignedByte;
				case "operandFloat16":
					return OperandType.OperandFloat16;
				case "operandDeviceFlavor":
					return OperandType.OperandDeviceFlavor;
				case "operandChannelType":
					return OperandType.OperandChannelType;
				// Every unlisted string ends here. A new operand kind therefore needs both a new
				// enum member and a case above.
				default:
					throw new ArgumentException("Incorrect operand name");
			}
		}

		/// <summary>
		/// Maps an operator element name. The logical forms (operatorAnd, operatorOr, operatorNot,
		/// operatorXOr) and the bitwise operatorBinary forms are distinct names, as are the six
		/// comparisons.
		/// </summary>
		public static OperatorType MapOperatorName(string operationName)
		{
			switch (operationName)
			{
				case "operatorAnd":
					return OperatorType.OperatorAnd;
				case "operatorBinaryAnd":
					return OperatorType.OperatorBinaryAnd;
				case "operatorBinaryNot":
					return OperatorType.OperatorBinaryNot;
				case "operatorBinaryOr":
					return OperatorType.OperatorBinaryOr;
				case "operatorBinaryXOr":
					return OperatorType.OperatorBinaryXOr;
				case "operatorEqual":
					return OperatorType.OperatorEqual;
				case "operatorGreaterThan":
					return OperatorType.OperatorGreaterThan;
				case "operatorGreaterThanOrEqual":
					return OperatorType.OperatorGreaterThanOrEqual;
				case "operatorLessThan":
					return OperatorType.OperatorLessThan;
				case "operatorLessThanOrEqual":
					return OperatorType.OperatorLessThanOrEqual;
				case "operatorNot":
					return OperatorType.OperatorNot;
				case "operatorNotEqual":
					return OperatorType.OperatorNotEqual;
				case "operatorOr":
					return OperatorType.OperatorOr;
				case "operatorXOr":
					return OperatorType.OperatorXOr;
				// Unknown or null operator names throw here. The message differs from the operand
				// case, so the two failures can be told apart.
				default:
					throw new ArgumentException("Incorrect operation name");
			}
		}
	}
}
