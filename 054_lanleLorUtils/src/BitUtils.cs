using System;
using System.Globalization;

namespace lanleLor.Utils
{
    public static class BitUtils
    {
        /// <summary>
        /// Parses one byte written hexadecimal with a "0x" prefix ("0x1F") or decimal ("31").
        /// </summary>
        public static byte ParseByte(string value)
        {
            var text = value.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return byte.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return byte.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number of bits a masked value is shifted by: the count of zero bits below the mask's
        /// lowest set bit (0x30 gives 4).
        /// </summary>
        public static int DetermineShiftFromMask(byte mask)
        {
            if (mask == 0)
                return 0;
            var shift = 0;
            while ((mask & (1 << shift)) == 0)
                shift++;
            return shift;
        }

        /// <summary>The bits from firstBit to lastBit (inclusive, 0 = least significant) of the value, shifted down.</summary>
        public static byte GetRangeAsByte(byte value, int firstBit, int lastBit)
        {
            var length = lastBit - firstBit + 1;
            return (byte)((value >> firstBit) & ((1 << length) - 1));
        }
    }

}
