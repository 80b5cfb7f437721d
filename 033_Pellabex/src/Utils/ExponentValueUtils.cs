/*
 * Packs integers into a 16-bit layout and unpacks them again: an 11-bit mantissa in bits 0–10, a
 * 4-bit exponent in bits 11–14 and, for negatives, a flag in bit 15. Packing halves the value
 * until it fits the mantissa and counts the halvings as the exponent. Unpacking shifts the
 * mantissa back left, so low bits lost while halving stay lost.
 */
using System;

namespace Pellabex.Utils
{
    public static class ExponentValueUtils
    {
        private static float _minValue = -671088.6f;
        /// <summary>
        /// The range limits for ConvertIntToFloat16 are the stored bounds scaled by 100. Values
        /// past them give _invalidValue instead of a packed result.
        /// </summary>
        private static float _min_int_value = _minValue * 100;

        private static float _maxValue = 670433.25f;
        private static float _max_int_value = _maxValue * 100;

        private static float _invalidValue = 32767f;

        /// <summary>
        /// Returns the mantissa plus 2048 per halving, which puts the halving count in bits 11 and
        /// up. For example, 5000 halves twice to 1250, giving 1250 + 4096 = 5346. The int overload
        /// below does the same.
        /// </summary>
        public static ushort CalculateUShortExponentValue(ushort value)
        {
            var numberOfDecreases = 0;
            while (value > 2047)
            {
                value /= 2;
                numberOfDecreases++;
            }

            var retVal = 0;
            if (numberOfDecreases > 0)
            {
                retVal = 2048;
                numberOfDecreases--; // One subtracting was already preformed in the upper while
                for (; numberOfDecreases > 0; numberOfDecreases--)
                {
                    retVal += 2048;
                }
            }

            value += (ushort)retVal;
            return value;
        }


        public static ushort CalculateUShortExponentValue(int value)
        {
            var numberOfDecreases = 0;
            while (value > 2047)
            {
                value /= 2;
                numberOfDecreases++;
            }

            var retVal = 0;
            if (numberOfDecreases > 0)
            {
                retVal = 2048;
                numberOfDecreases--; // One subtracting was already preformed in the upper while
                for (; numberOfDecreases > 0; numberOfDecreases--)
                {
                    retVal += 2048;
                }
            }

            value += (ushort)retVal;
            return (ushort)value;
        }
        
        public static Int64 ConvertFloat16ToInt(ushort value)
        {
            Int64 retVal = 0;
            int exponent = 0;
            // Bit 15 set means negative: the 11-bit mantissa is sign-extended by filling every
            // higher bit of the Int64 before the shift. So 0x87FF decodes to -1.
            if ((value & 0b_1000_0000_0000_0000) != 0)
            {
                retVal = value & 0b_0000_0111_1111_1111;
                retVal |= unchecked((Int64)0xFFFF_FFFF_FFFF_F800);
            }
            else
            {
                retVal = value & 0b_0000_0111_1111_1111;
            }

            exponent = (value & 0b_0111_1000_0000_0000) >> 11;
            retVal<<= exponent;

            return retVal;
        }
        public static float ConvertIntToFloat16(Int64 slValue)
        {
            byte exponentValue = 0x0;
            if (slValue < 0)
            {
                if (slValue < _min_int_value)
                    return _invalidValue;

                // Arithmetic right shift keeps the sign while halving. Only the low 11 bits are
                // kept afterwards, and bit 15 marks the value as negative.
                while (slValue < -2048)
                {
                    slValue >>= 1;
                    exponentValue++;
                }

                slValue &= 0b_0000_0111_1111_1111;
                slValue |= 0b_1000_0000_0000_0000;
            }
            else
            {
                if (slValue > _max_int_value)
                    return _invalidValue;

                while (slValue > 2047)
                {
                    slValue >>= 1;
                    exponentValue++;
                }

                slValue &= 0b_0000_0111_1111_1111;
            }

            // The exponent goes into bits 11–14. 5000 ends with mantissa 1250 and exponent 2,
            // giving the pattern 5346, which is returned as a float.
            slValue |= (ushort)((exponentValue & 0x0f) << 11);

            return slValue;
        }
    }
}
