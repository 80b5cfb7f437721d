/*
 * Decodes gateway response bytes into device bitmaps and channel numbers, and packs dimming
 * settings into one flag byte.
 */
namespace DRAVEVIO.DALI.ExtensionMethods
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DRAVEVIO.DALI.Model;

    public static class DaliConverters
    {
        /// <summary>
        /// Because this is an iterator, the length check runs only when enumeration starts, not at
        /// the call. It yields 64 flags, the most significant bit of each data byte first.
        /// </summary>
        public static IEnumerable<bool> ToUsedDevices(this byte[] response)
        {
            if (response.Length != 10)
            {
                throw new ArgumentException();
            }

            // The two header bytes are skipped, leaving the eight bitmap bytes.
            List<byte> bytes = response.Skip(2).ToList();
            for (int i = 0; i < 8; i++)
            {
                byte currentByte = bytes[i];
                for (int j = 0; j < 8; j++)
                {
                    yield return (currentByte & 0b10000000) == 128;
                    currentByte = (byte)(currentByte << 1);
                }
            }
        }

        /// <summary>
        /// Yields the index of each set bit in the same order as ToUsedDevices. Example:
        /// response[2] = 0x80 yields 0, and response[3] = 0x01 yields 15.
        /// </summary>
        public static IEnumerable<int> ToUsedDeviceIds(this byte[] response)
        {
            if (response.Length != 10)
            {
                throw new ArgumentException();
            }

            List<byte> bytes = response.Skip(2).ToList();
            for (int i = 0; i < 8; i++)
            {
                byte currentByte = bytes[i];
                for (int j = 0; j < 8; j++)
                {
                    if ((currentByte & 0b10000000) == 128)
                    {
                        yield return 8 * i + j;
                    }

                    currentByte = (byte)(currentByte << 1);
                }
            }
        }

        public static int GetChannelFromResponse(this byte[] response)
        {
            // Only the low three bits are kept, so the result is always 0–7.
            return response[1] & 0x07;
        }

        public static byte GetDimmingMode(byte fadeTime, DimmingMode mode, byte flashingPeriod, EmergencyConverters emergancyConverter)
        {
            // Fade time fills bits 0–3 and the flashing period fills bits 6–7, while bits 4 and 5
            // are set below. Example: fade 5, blinking, period 2 gives 0x05 | 0x80 | 0x10 = 0x95.
            byte result = (byte)((fadeTime & 0x0F) | ((flashingPeriod & 0x03) << 6));

            if (mode == DimmingMode.Blinking)
            {
                result = (byte)(result | 0x10);
            }

            if (emergancyConverter == EmergencyConverters.ByFunctionTest)
            {
                result |= 0x20;
            }

            return result;
        }
    }
}
