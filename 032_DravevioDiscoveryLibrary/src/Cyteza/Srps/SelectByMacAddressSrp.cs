/*
 * Builds or reads an SRP that selects a device by MAC address, stored in the six bytes after the
 * header.
 */
using System;
using System.Net.NetworkInformation;

namespace Dravevio.DiscoveryLibrary.Cyteza.Srps
{
    public class SelectByMacAddressSrp : SrpBlock
    {
        public SelectByMacAddressSrp(byte[] frame, int offset) : base(frame, offset)
        {
        }

        /// <summary>
        /// Eight bytes: a two-byte header plus a six-byte MAC address.
        /// </summary>
        public SelectByMacAddressSrp(PhysicalAddress physicalAddress) : base(8, TypeCode.SelectByMacAddress, true)
        {
            MacAddress = physicalAddress;
        }

        public PhysicalAddress MacAddress
        {
            get
            {
                var address = new byte[6];
                Buffer.BlockCopy(Bytes, 2, address, 0, 6);
                return new PhysicalAddress(address);
            }
            set => Buffer.BlockCopy(value.GetAddressBytes(), 0, Bytes, 2, 6);
        }
    }
}
