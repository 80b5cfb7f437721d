/*
 * Adds configuration fields to the common color reply header: temperature limits from bytes 4 to 7
 * for color-temperature items, a function code from byte 8 and a capability bit field in byte 9.
 */
using System;

namespace DRAVEVIO.DALI.Model
{
    public class ColorConfig : ColorResponseBase
    {
        public ushort WarmestColorTemperature { get; }

        public ushort CoolestColorTemperature { get; }

        public bool XYCapable { get; }

        public bool ColorTempCapable { get; }

        public byte NumberOfPrimaries { get; }

        public byte NumberOfRgbwChannels { get; }

        public ColorFunction ColorFunction { get; }

        public ColorConfig(byte[] rawData) : base(rawData)
        {
            if (!ResponseIsCorrect)
            {
                return;
            }

            if (ColorType == ColorType.CT_COLOR_TEMP)
            {
                // BitConverter follows the host byte order, so on little-endian machines bytes 4
                // and 5 form the value low byte first. Other color types leave both limits at 0.
                WarmestColorTemperature = BitConverter.ToUInt16(rawData, 4);
                CoolestColorTemperature = BitConverter.ToUInt16(rawData, 6);
            }
            if (GroupOrDevice == GroupOrDevice.Device)
            {
                // Bits 2 to 4 of byte 9 hold the primary count and are read only for devices, so
                // groups keep 0. For example, 0x0C gives 0x0C >> 2 = 3.
                NumberOfPrimaries = (byte)(0x1c & rawData[9]);
                NumberOfPrimaries >>= 2;
            }
            NumberOfRgbwChannels = (byte)((rawData[9] & 0xE0) >> 5);
            XYCapable = (rawData[9] & 0x1) == 0x1;
            ColorTempCapable = (rawData[9] & 0x2) == 0x2;

            ColorFunction = (ColorFunction)rawData[8];
        }
    }
}
