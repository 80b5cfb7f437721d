using System;

namespace lanleLor.AnalogDevice.Communication.Parsers
{
    /// <summary>
    /// One threshold of a channel: byte 0 whether it is in use, then the lower limit, the upper
    /// limit and the hysteresis as 32-bit floats (little endian).
    /// </summary>
    public class ThresholdConfiguration
    {
        public ThresholdConfiguration(byte[] bytes)
        {
            InUse = bytes[0] == 1 ? AnalogNoYes.Yes : AnalogNoYes.No;
            LowerLimit = BitConverter.ToSingle(bytes, 1);
            UpperLimit = BitConverter.ToSingle(bytes, 5);
            Hysteresis = BitConverter.ToSingle(bytes, 9);
        }

        public AnalogNoYes InUse { get; }
        public float LowerLimit { get; }
        public float UpperLimit { get; }
        public float Hysteresis { get; }
    }
}
