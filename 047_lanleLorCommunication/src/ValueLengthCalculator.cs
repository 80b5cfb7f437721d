/*
 * Turns the byte length of an encoded property value into an element count for its data type by
 * dividing by the width of one element. String and Byte count one element per byte, Bool is always
 * one element, and any other type raises a CommunicationException.
 */
using System;
using Cyteza.Bus.Common;
using lanleLor.Communication.Exceptions;
using lanleLor.Communication.Interfaces;

namespace lanleLor.Communication
{
    public class ValueLengthCalculator : IValueLengthCalculator
    {
        /// <summary>
        /// Integer division drops a partial trailing element: 7 bytes as Int16 give 3. The cast to
        /// byte wraps counts above 255, so 300 bytes as Byte give 44.
        /// </summary>
        public byte CalculateLength(PropertyDataType propertyDataType, byte[] value)
        {
            switch (propertyDataType)
            {
                case PropertyDataType.String:
                case PropertyDataType.Byte:
                    return (byte)value.Length;
                case PropertyDataType.Int16:
                    return (byte)(value.Length / 2);
                case PropertyDataType.Int24:
                    return (byte)(value.Length / 3);
                case PropertyDataType.Int32:
                    return (byte)(value.Length / 4);
                case PropertyDataType.Int40:
                    return (byte)(value.Length / 5);
                case PropertyDataType.Int48:
                    return (byte)(value.Length / 6);
                case PropertyDataType.Int56:
                    return (byte)(value.Length / 7);
                case PropertyDataType.Int64:
                    return (byte)(value.Length / 8);
                case PropertyDataType.Int72:
                    return (byte)(value.Length / 9);
                case PropertyDataType.Int80:
                    return (byte)(value.Length / 10);
                case PropertyDataType.Bool:
                    return 1;
                default:
                    throw new CommunicationException(string.Format("Failed to calulcate length of {0} value", propertyDataType));
            }
        }
    }
}
