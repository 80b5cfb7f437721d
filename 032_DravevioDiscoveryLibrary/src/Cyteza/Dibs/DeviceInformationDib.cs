/*
 * Reads and writes a device-information DIB whose fields sit at fixed offsets in the block's byte
 * array. The value constructor makes a 54-byte block and fills in the name and MAC address. Every
 * other field starts at zero until set. Multi-byte numbers are stored in network order.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    public class DeviceInformationDib : DibBlock
    {
        public DeviceInformationDib(byte[] frame, int offset) : base(frame, offset)
        {
        }

        /// <summary>
        /// 54 bytes leave the name field at offsets 24–53, which holds exactly 30 bytes.
        /// </summary>
        public DeviceInformationDib(string deviceFriendlyName, PhysicalAddress physicalAddress) : base(
            54, DibType.DeviceInfo)
        {
            DeviceFriendlyName = deviceFriendlyName;
            DeviceMacAddress = physicalAddress;
        }

        public CytezaMedium CytezaMedium
        {
            get => (CytezaMedium) Bytes[2];
            set => Bytes[2] = (byte) value;
        }

        public bool ProgrammingMode
        {
            get => (Bytes[3] & 0x01) == 0x01;
            // The setter writes the whole byte, so other bits in byte 3 are cleared.
            set => Bytes[3] = (byte) (value ? 0x01 : 0x00);
        }

        public ushort CytezaIndividualAddress
        {
            // Bytes 4–5 are big-endian; for example, 0x11 0x05 reads as 0x1105.
            get => (ushort) System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt16(Bytes, 4));
            set =>  System.Buffer.BlockCopy(BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder((short) value)), 0, Bytes, 4, 2);
        }

        public ushort ProjectNumber
        {
            // Bytes 6–7 share a 12-bit project number (high bits) and a 4-bit installation number;
            // for example, 0x12 0x34 gives project 0x123 and installation 4.
            get => (ushort) ((ushort) System.Net.IPAddress.NetworkToHostOrder(BitConverter.ToInt16(Bytes, 6)) >> 4);
            set
            {
                if (value > 0xFFF) throw new ArgumentOutOfRangeException(nameof(value));
                var withInstallationMaskReset = value << 4;
                var valueBytes = BitConverter.GetBytes(System.Net.IPAddress.HostToNetworkOrder((short) withInstallationMaskReset));
                Bytes[6] = valueBytes[0];
                // OR-ing in the old low nibble of byte 7 keeps the installation number the setter
                // would otherwise overwrite.
                Bytes[7] = (byte) (valueBytes[1] | (Bytes[7] & 0x0F));
            }
        }

        public byte InstallationNumber
        {
            get => (byte) (Bytes[7] & 0x0F);
            set
            {
                if (value > 0x0F) throw new ArgumentOutOfRangeException(nameof(value));
                // Keeps the upper nibble of byte 7, which belongs to the project number.
                var withFlagsMask = value | (Bytes[7] & 0xFFF0);
                Bytes[7] = (byte) withFlagsMask;
            }
        }

        public byte[] DeviceCytezaSerialNumber
        {
            get
            {
                var serialNumberBytes = new byte[6];
                System.Buffer.BlockCopy(Bytes, 8, serialNumberBytes, 0, 6);
                return serialNumberBytes;
            }
            set => System.Buffer.BlockCopy(value, 0, Bytes, 8, 6);
        }

        public IPAddress DeviceRoutingMulticastAddress
        {
            get => new IPAddress(Bytes.Skip(14).Take(4).ToArray());
            set => System.Buffer.BlockCopy(value.GetAddressBytes(), 0, Bytes, 14, 4);
        }

        public PhysicalAddress DeviceMacAddress
        {
            get
            {
                var addressBytes = new byte[6];
                System.Buffer.BlockCopy(Bytes, 18, addressBytes, 0, 6);
                return new PhysicalAddress(addressBytes);
            }
            set => System.Buffer.BlockCopy(value.GetAddressBytes(), 0, Bytes, 18, 6);
        }

        public string DeviceFriendlyName
        {
            get
            {
                // Reads up to the first zero byte, or to the end of the block when a 30-byte name
                // leaves no terminator.
                return Encoding.ASCII.GetString(Bytes.Skip(24).TakeWhile(b => b != 0x00).ToArray());
            }
            private set
            {
                var bytes = Encoding.ASCII.GetBytes(value);
                if (bytes.Length > 30)
                    throw new ArgumentOutOfRangeException(nameof(value),
                        "DeviceFriendlyName should be at most 30 chars long.");
                // Only the name's bytes are copied, so any bytes after them stay as they were; a
                // fresh 54-byte block is all zeros there.
                System.Buffer.BlockCopy(bytes, 0, Bytes, 24, bytes.Length);
            }
        }
    }
}
