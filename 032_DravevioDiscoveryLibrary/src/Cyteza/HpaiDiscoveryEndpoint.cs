/*
 * Represents an eight-byte endpoint block. Byte 0 holds the length, byte 1 the host protocol code,
 * bytes 2–5 an IPv4 address and bytes 6–7 a port in network order. Parsing copies eight bytes from
 * the offset and accepts only a length of 0x08 with a UDP or TCP IPv4 code. The other constructor
 * writes each field. Every property reads and writes the same array that AsBytes returns.
 */
using System;
using System.Linq;
using System.Net;

namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public class HpaiDiscoveryEndpoint : IAsBytes
    {
        private readonly byte[] _bytes;

        public HpaiDiscoveryEndpoint(byte[] frame, int offset)
        {
            if (frame == null || offset < 0 || frame.Length - offset < 8)
                throw new ArgumentException("Frame is too short to contain a host protocol address information of 8 bytes.");
            _bytes = new byte[8];
            Buffer.BlockCopy(frame, offset, _bytes, 0, 8);

            if (BodyLength != 0x08)
                throw new ArgumentException($"{nameof(BodyLength)} should contain 0x{0x08:X2}, but contains 0x{BodyLength:X2}.");
            if (HostProtocolCode != HostProtocolCode.IPV4_UDP && HostProtocolCode != HostProtocolCode.IPV4_TCP)
                throw new ArgumentException($"{nameof(HostProtocolCode)} should contain 0x{HostProtocolCode.IPV4_UDP:X} or 0x{HostProtocolCode.IPV4_TCP:X}, but contains 0x{HostProtocolCode:X}.");
        }

        public HpaiDiscoveryEndpoint(HostProtocolCode hostProtocolCode, IPAddress ipAddress, ushort ipPort)
        {
            _bytes = new byte[8];
            BodyLength = 0x08;
            HostProtocolCode = hostProtocolCode;
            IPAddress = ipAddress;
            IPPort = ipPort;
        }

        public byte BodyLength
        {
            get => _bytes[0];
            private set => _bytes[0] = value;
        }

        public HostProtocolCode HostProtocolCode
        {
            get => (HostProtocolCode)_bytes[1];
            private set => _bytes[1] = (byte)value;
        }

        public IPAddress IPAddress
        {
            // Each read builds a new IPAddress from the four stored address bytes.
            get => new IPAddress(_bytes.Skip(2).Take(4).ToArray());
            set => Buffer.BlockCopy(value.GetAddressBytes(), 0, _bytes, 2, 4);
        }

        public ushort IPPort
        {
            get => (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(_bytes, 6));
            // Example: port 3671 (0x0E57) is stored as 0x0E then 0x57.
            set => Buffer.BlockCopy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)value)), 0, _bytes, 6, 2);
        }

        public byte[] AsBytes => _bytes;
    }
}
