/*
 * Builds the reset packet for one MAC: eight fixed header and version bytes, then the MAC's raw
 * bytes, an id byte 0x01 and a zero pad. A six-byte MAC gives 8 + 6 + 2 = 16 bytes.
 */
using System.Collections.Generic;
using lanleLor.Utils;

namespace lanleLor.Ip.Communication
{
    public class IPXS3X1ResetCommand
    {
        private readonly MACAddress _macAddress;

        public IPXS3X1ResetCommand(MACAddress macAddress)
        {
            _macAddress = macAddress;
        }

        public byte[] Encode()
        {
            var result = new List<byte>
            {
                0x06, 0x10, 0x07, 0x43, 0x00, 0x10, 0x08, //header
                0x02, // version
            };
            result.AddRange(_macAddress.RawBytes);  //mac
            result.Add(0x01); //id
            result.Add(0x00); // padding
            return result.ToArray();
        }
    }
}
