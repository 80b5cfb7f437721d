using System;
using lanleLor.AnalogDevice.Communication.Parsers;

namespace lanleLor.AnalogDevice
{
    public static class AnalogDeviceConverters
    {
        public static AnalogObjectSendMode ToObjectSendMode(byte value)
        {
            return Enum.IsDefined(typeof(AnalogObjectSendMode), value) ? (AnalogObjectSendMode)value : AnalogObjectSendMode.Unknown;
        }
    }

    public static class Utils
    {
        /// <summary>The selection byte of a channel's threshold: the channel in the high nibble, the threshold in the low one.</summary>
        public static byte EncodeInputChannelAndThresholdNumber(int channel, int thresholdNumber)
        {
            return (byte)((channel << 4) | (thresholdNumber & 0x0F));
        }
    }
}
