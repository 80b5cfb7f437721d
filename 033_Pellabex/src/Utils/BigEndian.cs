/*
 * Packs bytes into unsigned integers with the first byte most significant, and splits an int into
 * two bytes in the same order.
 */
using System;

namespace Pellabex.Utils
{
    public class BigEndian
    {
        public static UInt16 Create(byte highByte, byte lowByte)
        {
            // Example: 0x12 and 0x34 give 0x1234 (4660).
            return (UInt16) ((highByte << 8) + lowByte);
        }

        public static UInt32 Create(byte firstByte, byte secondByte, byte thirdByte, byte fourthByte)
        {
            return (UInt32)((firstByte << 24) + (secondByte << 16) + (thirdByte << 8) + fourthByte);
        }

        public static ulong CreateULong(byte firstByte, byte secondByte, byte thirdByte, byte fourthByte)
        {
            // Each byte is widened to ulong before shifting, so the result stays within 0 to
            // 0xFFFFFFFF.
            return (ulong)((ulong)(firstByte) << 24 | (ulong)(secondByte) << 16 | (ulong)(thirdByte) << 8 | (ulong)(fourthByte));
        }

        public static byte[] Get2BytesFromValue(int value)
        {
            byte lowByte = (byte)value;
            // Only the low 16 bits survive: 70000 (0x11170) yields {0x11, 0x70}, and -1 yields
            // {0xFF, 0xFF}.
            byte highByte = (byte)(value >> 8);

            return new byte[]{highByte, lowByte};
        }
    }
}
