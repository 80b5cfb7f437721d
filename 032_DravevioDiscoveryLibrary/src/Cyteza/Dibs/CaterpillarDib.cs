/*
 * Holds a manufacturer-data DIB in a newer format with fixed fields and four length-prefixed UTF-8
 * strings. It can be built from values, which are serialized at once, or read from a frame, in
 * which case the received bytes are kept as they are. Either way _asBytes is the block's only byte
 * form. AsBytes and StructureLength come from _asBytes and override the base-class storage, which
 * this class never fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    public class CaterpillarDib : DibBlock
    {
        /// <summary>
        /// Written as the DIB id byte at offset 4; the frame constructor does not read that byte
        /// back.
        /// </summary>
        private const byte CaterpillarDiBFormatId = 0x01;
        private const byte CaterpillarDiBFormatVersion = 0x1;
        /// <summary>
        /// Properties are get-only, so this byte array, computed once in each constructor, always
        /// matches them.
        /// </summary>
        private byte[] _asBytes;

        public ushort Manufacturer
        {
            get;
        }

        public IPAddress IPAddress
        {
            get;
        }

        public byte[] MACAddress
        {
            get;
        }

        public ushort IndividualAddress
        {
            get;
        }

        public string SwVersion
        {
            get;
        }

        public string DeviceName
        {
            get;
        }

        public string WebUrl
        {
            get;
        }

        public string ArticleNumber
        {
            get;
        }

        public byte DibFormatVersion
        {
            // The value constructor keeps this default; the frame constructor replaces it with
            // byte 5.
            get;
        } = CaterpillarDiBFormatVersion;

        public CaterpillarDib(ushort manufacturer, IPAddress ipAddress, byte[] macAddress, ushort individualAddress,
            string swVersion, string deviceName, string webUrl, string articleNumber)
        {
            Manufacturer = manufacturer;
            IPAddress = ipAddress;
            MACAddress = macAddress;
            IndividualAddress = individualAddress;
            SwVersion = swVersion;
            DeviceName = deviceName;
            WebUrl = webUrl;
            ArticleNumber = articleNumber;

            // The check runs after the assignments but before serialization, so a bad MAC address
            // never reaches the byte array.
            if (macAddress == null || macAddress.Length != 6) throw new ArgumentException("MAC address must have 6 bytes");

            _asBytes = SerializeToBytes();
        }

        public CaterpillarDib(byte[] rawData, int offset)
        {
            Manufacturer = (ushort) (rawData[offset + 2] << 8 | rawData[offset + 3]);

            DibFormatVersion = rawData[offset + 5];

            IPAddress = new IPAddress(rawData.Skip(offset + 6).Take(4).ToArray());
            MACAddress = rawData.Skip(offset + 10).Take(6).ToArray();
            // BitConverter uses the machine's byte order, and SerializeToBytes writes this field
            // with BitConverter without reversing it, so both directions match on one machine.
            IndividualAddress = BitConverter.ToUInt16(rawData, offset + 16);

            // Each call returns the bytes it consumed, length prefix included, and the next string
            // starts after them.
            var (swVersionLength, swVersion) = DecodeString(rawData, offset + 18);
            var (deviceNameLength, deviceName) = DecodeString(rawData, offset + 18 + swVersionLength);
            var (webUrlLength, webUrl) = DecodeString(rawData, offset + 18 + swVersionLength + deviceNameLength);
            var (articleNumberLength, articleNumber) =
                DecodeString(rawData, offset + 18 + swVersionLength + deviceNameLength + webUrlLength);

            SwVersion = swVersion;
            DeviceName = deviceName;
            WebUrl = webUrl;
            ArticleNumber = articleNumber;

            // Keeps exactly the declared length from the frame, so AsBytes returns the received
            // bytes rather than a new encoding.
            _asBytes = rawData.Skip(offset).Take(rawData[offset]).ToArray();
        }

        public override byte[] AsBytes => _asBytes;

        public override byte StructureLength => (byte) _asBytes.Length;

        private byte[] SerializeToBytes()
        {
            var buffer = new List<byte>();
            //Length
            buffer.Add(0x00);
            //Type Code
            buffer.Add((byte)DibType.MfrData);
            //Manufacturer
            buffer.AddRange(BitConverter.GetBytes(Manufacturer).Reverse());
            //DibId
            buffer.Add(CaterpillarDiBFormatId);
            //DibVersion
            buffer.Add(CaterpillarDiBFormatVersion);
            buffer.AddRange(IPAddress.GetAddressBytes());
            buffer.AddRange(MACAddress);
            buffer.AddRange(BitConverter.GetBytes(IndividualAddress));

            AppendString(SwVersion, buffer);
            AppendString(DeviceName, buffer);
            AppendString(WebUrl, buffer);
            AppendString(ArticleNumber, buffer);

            // The length is filled in last; for example, strings "1.0", "", "", "" give 6 header
            // bytes + 4 + 6 + 2 = 18, then 4 + 1 + 1 + 1, for a total of 25.
            buffer[0] = (byte) buffer.Count;

            return buffer.ToArray();
        }

        private void AppendString(string value, List<byte> destination)
        {
            // Null and empty strings both become a single zero length byte and read back as an
            // empty string.
            if (string.IsNullOrEmpty(value))
            {
                destination.Add(0x00);
                return;
            }
            
            var bytesForString = Encoding.UTF8.GetBytes(value);
            destination.Add((byte) bytesForString.Length);
            destination.AddRange(bytesForString);
        }

        private (int, string) DecodeString(byte[] rawData, int offset)
        {
            var stringLength = rawData[offset];
            // A zero length consumes only the prefix byte.
            if (stringLength == 0) return (1, string.Empty);

            return (stringLength + 1, Encoding.UTF8.GetString(rawData, offset + 1, stringLength));
        }
    }
}
