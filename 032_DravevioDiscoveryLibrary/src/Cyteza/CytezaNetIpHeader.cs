/*
 * Holds a six-byte header in one array and exposes its fields as views on it: header length at
 * byte 0, version at byte 1, service at bytes 2–3 and total length at bytes 4–5. The two-byte
 * fields are stored in network byte order. The parsing constructor copies the bytes and rejects a
 * header whose length or version byte differs from the constants; the other constructor fills
 * those bytes in. AsBytes returns the live array, so later setter calls change it.
 */
using System;
using System.Net;

namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public class CytezaNetIpHeader : IAsBytes
    {
        public const int HeaderLengthConst = 0x06;
        public const int HeaderVersionConst = 0x10;

        private readonly byte[] _bytes;

        public CytezaNetIpHeader(byte[] frame, int offset)
        {
            if (frame == null || offset < 0 || frame.Length - offset < HeaderLengthConst)
                throw new ArgumentException($"Frame is too short to contain a header of {HeaderLengthConst} bytes.");
            _bytes = new byte[HeaderLengthConst];
            Buffer.BlockCopy(frame, offset, _bytes, 0, HeaderLengthConst);
            if (HeaderLength != HeaderLengthConst)
                throw new ArgumentException($"{nameof(HeaderLength)} should contain 0x{HeaderLengthConst:X2}, but contains 0x{HeaderLength:X2}.");
            if (Version != HeaderVersionConst)
                throw new ArgumentException($"{nameof(Version)} should contain 0x{HeaderVersionConst:X2}, but contains 0x{Version:X2}.");
        }

        public CytezaNetIpHeader(ServiceIdentifier serviceIdentifier)
        {
            _bytes = new byte[HeaderLengthConst];
            HeaderLength = HeaderLengthConst;
            Version = HeaderVersionConst;
            Service = serviceIdentifier;
        }

        public byte HeaderLength
        {
            get => _bytes[0];
            private set => _bytes[0] = value;
        }

        public byte Version
        {
            get => _bytes[1];
            private set => _bytes[1] = value;
        }

        public ServiceIdentifier Service
        {
            get => (ServiceIdentifier)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(_bytes, 2));
            // The enum is cast through ushort to short so values above 0x7FFF keep their bit
            // pattern before the byte swap.
            set => Buffer.BlockCopy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)(ushort)value)), 0, _bytes, 2, 2);
        }

        public ushort TotalLength
        {
            get => (ushort)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(_bytes, 4));
            set => Buffer.BlockCopy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder((short)value)), 0, _bytes, 4, 2);
        }

        public byte[] AsBytes => _bytes;
    }
}
