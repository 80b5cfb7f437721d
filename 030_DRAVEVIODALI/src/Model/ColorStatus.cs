/*
 * Reads the current color value from a 10-byte color reply once the base header check passes. It
 * takes a 16-bit temperature or a 32-bit RGB/RGBW value from bytes 4 to 7, plus the
 * function-active bit of byte 8.
 */
using System;

namespace DRAVEVIO.DALI.Model
{
    public class ColorStatus : ColorResponseBase
    {
        public uint ColorValue { get; }

        public bool ColorFunctionIsActive { get; }

        public byte[] ColorValueData { get; }

        public ColorStatus(byte[] rawData) : base(rawData)
        {
            if (!ResponseIsCorrect)
            {
                return;
            }

            if (ColorType == ColorType.CT_COLOR_TEMP)
            {
                ColorValue = BitConverter.ToUInt16(rawData, 4);
                // All four raw bytes are kept even for temperature, where ColorValue uses only the
                // first two. Other color types leave ColorValue at 0 and ColorValueData null.
                ColorValueData = new byte[] { rawData[4], rawData[5], rawData[6], rawData[7] };
            }

            if (ColorType == ColorType.CT_RGB || ColorType.CT_RGBW == ColorType)
            {
                ColorValue = BitConverter.ToUInt32(rawData, 4);
                ColorValueData = new byte[] { rawData[4], rawData[5], rawData[6], rawData[7] };
            }

            ColorFunctionIsActive = (rawData[8] & 0x01) == 0x01;
        }
    }
}
