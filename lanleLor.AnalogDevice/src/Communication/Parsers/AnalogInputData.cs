using System;

namespace lanleLor.AnalogDevice.Communication.Parsers
{
    /// <summary>The state of an analog input the device reports for a channel.</summary>
    public enum AnalogInputState : byte
    {
        Ok = 0,
        OutOfRange = 1,
        SensorError = 2
    }

    /// <summary>
    /// The current value of one input channel: byte 0 the state, bytes 1 to 4 the value as a
    /// 32-bit float (little endian), byte 5 the threshold flags (bit 0/1: below/above threshold 1,
    /// bit 2/3: below/above threshold 2).
    /// </summary>
    public class AnalogInputData
    {
        public AnalogInputData(byte channelNumber, byte[] bytes)
        {
            ChannelNumber = channelNumber;
            State = (AnalogInputState)bytes[0];
            Value = BitConverter.ToSingle(bytes, 1);
            ThresholdFlags = bytes.Length > 5 ? bytes[5] : (byte)0;
        }

        public byte ChannelNumber { get; }
        public AnalogInputState State { get; }
        public float Value { get; }
        public byte ThresholdFlags { get; }

        public bool IsBelowThreshold(int thresholdNumber) => (ThresholdFlags & (1 << (2 * thresholdNumber))) != 0;

        public bool IsAboveThreshold(int thresholdNumber) => (ThresholdFlags & (2 << (2 * thresholdNumber))) != 0;
    }
}
