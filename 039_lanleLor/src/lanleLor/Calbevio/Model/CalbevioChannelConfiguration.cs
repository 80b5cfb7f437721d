/*
 * Adds weather station fields to the shared channel configuration: the send mode from byte 3, the
 * cyclic send time from bytes 5 to 8, and a signed temperature offset from byte 9.
 */
namespace lanleLor.Calbevio.Model
{
    using lanleLor.AnalogDevice;
    using lanleLor.AnalogDevice.Communication.Parsers;
    using lanleLor.Utils;
    using System;

    public class CalbevioChannelConfiguration : ChannelConfiguration
    {
        public AnalogObjectSendMode ObjectSendMode { get; }

        public UInt32 CyclicSendTime { get; }

        public SByte TemperatureOffset { get; }

        public bool IsTemperatureChannel { get; private set;   } 

        public CalbevioChannelConfiguration(byte[] bytes)
        {
            base.Fill(bytes);
            // With fewer than 12 bytes only the base fields are set, and the extra properties keep
            // their default values.
            if (bytes.Length < 12)
            {
                return;
            }

            ObjectSendMode = AnalogDeviceConverters.ToObjectSendMode(BitUtils.GetRangeAsByte(bytes[3], 0, 7));
            // BitConverter follows the machine's byte order; on little-endian hardware byte 5 is
            // least significant, so 10,0,0,0 gives 10.
            CyclicSendTime = BitConverter.ToUInt32(new byte[] { bytes[5], bytes[6], bytes[7], bytes[8] }, 0);
            // The cast reinterprets the byte as two's complement, so 0xFE becomes −2.
            TemperatureOffset = (SByte)bytes[9];
           
        }
    }
}
