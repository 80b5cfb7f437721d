/*
 * Reads two 16-bit RAM figures from bytes 2-3 and 4-5 of a reply. A null reply or one shorter than
 * seven bytes leaves both at 0.
 */
using System;

namespace DRAVEVIO.DALI.Model
{
    public class DeviceInfoStatus
    {
        public ushort RequestedRam { get; private set; }

        public ushort AvailableRam { get; private set; }

        public DeviceInfoStatus(byte[] rawValue)
        {
            if (rawValue == null || rawValue.Length < 7)
            {
                return;
            }

            RequestedRam = BitConverter.ToUInt16(rawValue, 2);
            AvailableRam = BitConverter.ToUInt16(rawValue, 4);
        }
    }
}
