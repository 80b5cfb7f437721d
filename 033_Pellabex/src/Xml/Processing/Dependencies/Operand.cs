/*
 * Operand types for dependency expressions, plus the operand contract. Codes 0x00 to 0x08 come in
 * threes (plain, device, channel) for unsigned, signed and float16 parameter values. Codes 0x09 to
 * 0x0F are fixed-size numbers, and 0x10 to 0x12 repeat the three for unsigned parameter keys.
 */
using System.Xml.Serialization;

namespace Pellabex.Xml.Processing.Dependencies
{
    public enum OperandType
    {
        OperandParameterValueUnsigned = 0x00,
        OperandDeviceParameterValueUnsigned = 0x01,
        OperandChannelParameterValueUnsigned = 0x02,
        OperandParameterValueSigned = 0x03,
        OperandDeviceParameterValueSigned = 0x04,
        OperandChannelParameterValueSigned = 0x05,
        OperandParameterValueFloat16 = 0x06,
        OperandDeviceParameterValueFloat16 = 0x07,
        OperandChannelParameterValueFloat16 = 0x08,
        OperandUnsignedLong = 0x09,
        OperandUnsignedShort = 0x0a,
        OperandUnsignedByte = 0x0b,
        OperandSignedLong = 0x0c,
        OperandSignedShort = 0x0d,
        OperandSignedByte = 0x0e,
        OperandFloat16 = 0x0f,
        OperandParameterKeyUnsigned = 0x10,
        OperandDeviceParameterKeyUnsigned = 0x11,
        OperandChannelParameterKeyUnsigned = 0x12,
        OperandDeviceFlavor = 0x13,
        OperandChannelType = 0x14,
        Boolean = 0x15,
        OperandValue = 0x16,
        OperandParameterValueCopy = 0x17,
        /// <summary>
        /// Stands apart from the run of codes from 0x00 to 0x17.
        /// </summary>
        OperandUnknown = 0xFF,
    }

    public interface IOperand : IDependencyObject
    {
        OperandType Type { get; }

        string Index { get; }

        string ChannelIndex { get; }

        bool IsReferenced { get; }

        /// <summary>
        /// Has no setter, so SetValue is the way the operand's value is changed.
        /// </summary>
        object Value { get; }

        void SetValue(object value);
    }
}
