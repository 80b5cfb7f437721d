/*
 * Adds the two-byte manufacturer id after the DIB header, stored in network order.
 */
using System;
using System.Net;

namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    public class ManufacturerDataDib : DibBlock
    {
        public ManufacturerDataDib(byte[] frame, int offset)
            : base(frame, offset)
        {
        }

        public ManufacturerDataDib(byte length, CytezaManufacturerId cytezaManufacturerId) : base(length, DibType.MfrData)
        {
            CytezaManufacturerId = cytezaManufacturerId;
        }

        public CytezaManufacturerId CytezaManufacturerId
        {
            // Example: bytes 0x00 0x0A at offsets 2–3 read as id 10.
            get => (CytezaManufacturerId)System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt16(Bytes, 2));
            set => System.Buffer.BlockCopy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder((short)value)), 0, Bytes, 2, 2);
        }
    }
}
