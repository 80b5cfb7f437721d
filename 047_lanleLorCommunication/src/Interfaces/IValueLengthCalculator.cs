/*
 * Computes the length byte of a raw property value from its bus data type.
 */
using Cyteza.Bus.Common;

namespace lanleLor.Communication.Interfaces
{
    public interface IValueLengthCalculator
    {
        byte CalculateLength(PropertyDataType propertyDataType, byte[] value);
    }
}
