/*
 * Turns raw property bytes into a value by data type: UnsignedChar with a single element becomes
 * an int, and every other case returns the array as given.
 */
using Cyteza.Bus.Common;

namespace lanleLor.Communication.Helpers
{
    public static class PropertyDataConverter
    {
        public static object ConvertData(byte[] value, PropertyDataType propertyDataType, int elements)
        {
            switch (propertyDataType)
            {
                case PropertyDataType.UnsignedChar:
                    return FillElements(value, elements);
                case PropertyDataType.Generic02:
                    return value;
                default:
                    return value;
            }
        }

        private static object FillElements(byte[] value, int elements)
        {
            // Example: {0x2A} with elements 1 gives 42, while elements 2 returns the array itself.
            // An empty array with elements 1 or less throws IndexOutOfRangeException.
            if(elements > 1) return value;
            return (int)value[0];
        }
    }
}
