/*
 * Exposes a current-IP-configuration DIB: four IPv4 addresses at offsets 2, 6, 10 and 14, followed
 * by an assignment-method byte at 18.
 */
using System;
using System.Linq;
using System.Net;

namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    public class IpCurrentConfigDib : DibBlock
    {
        public IpCurrentConfigDib(byte[] frame, int currentOffset) : base(frame, currentOffset)
        {

        }

        public IPAddress IPAddress
        {
            get => new IPAddress(Bytes.Skip(2).Take(4).ToArray());
            // The setters copy four bytes, so an address must give at least four bytes from
            // GetAddressBytes.
            set => System.Buffer.BlockCopy(value.GetAddressBytes(), 0, Bytes, 2, 4);
        }

        public IPAddress SubnetMask
        {
            get => new IPAddress(Bytes.Skip(6).Take(4).ToArray());
            set => System.Buffer.BlockCopy(value.GetAddressBytes(), 0, Bytes, 6, 4);
        }

        public IPAddress DefaultGateway
        {
            get => new IPAddress(Bytes.Skip(10).Take(4).ToArray());
            set => System.Buffer.BlockCopy(value.GetAddressBytes(), 0, Bytes, 10, 4);
        }

        public IPAddress DhcpServer
        {
            get => new IPAddress(Bytes.Skip(14).Take(4).ToArray());
            set => System.Buffer.BlockCopy(value.GetAddressBytes(), 0, Bytes, 14, 4);
        }

        public IpAssignmentMethod IpAssignmentMethod
        {
            get => (IpAssignmentMethod) Bytes[18];
            set => Bytes[18] = (byte) value;
        }
    }
}
