/*
 * Bus addresses of a frame: an individual address (area.line.device) or a group address
 * (main/middle/sub), both 16 bits, and a device serial number (6 bytes).
 */
using System;
using System.Globalization;

namespace Lorvinor.Recorder.Core.Dissector
{
    public abstract class CytezaAddress : IComparable<CytezaAddress>, IEquatable<CytezaAddress>
    {
        protected CytezaAddress(ushort value)
        {
            Value = value;
        }

        public ushort Value { get; }

        public abstract bool IsGroupAddress { get; }

        /// <summary>
        /// Parses "1.1.5" as an individual address and "1/2/3" (or "1/515") as a group address.
        /// </summary>
        public static CytezaAddress Parse(string text)
        {
            if (TryParse(text, out var address))
                return address;
            throw new FormatException("Invalid address: " + text);
        }

        public static bool TryParse(string text, out CytezaAddress address)
        {
            address = null;
            if (string.IsNullOrWhiteSpace(text))
                return false;
            text = text.Trim();
            if (text.Contains('/'))
            {
                var parts = text.Split('/');
                if (!TryParts(parts, out var n))
                    return false;
                if (parts.Length == 3 && n[0] < 32 && n[1] < 8 && n[2] < 256)
                    address = new GroupAddress((ushort)((n[0] << 11) | (n[1] << 8) | n[2]));
                else if (parts.Length == 2 && n[0] < 32 && n[1] < 2048)
                    address = new GroupAddress((ushort)((n[0] << 11) | n[1]));
            }
            else
            {
                var parts = text.Split('.');
                if (parts.Length == 3 && TryParts(parts, out var n) && n[0] < 16 && n[1] < 16 && n[2] < 256)
                    address = new IndividualAddress((ushort)((n[0] << 12) | (n[1] << 8) | n[2]));
            }
            return address != null;
        }

        private static bool TryParts(string[] parts, out int[] numbers)
        {
            numbers = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                if (!int.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out numbers[i]))
                    return false;
            return true;
        }

        public int CompareTo(CytezaAddress other)
        {
            if (other is null)
                return 1;
            int c = IsGroupAddress.CompareTo(other.IsGroupAddress);
            return c != 0 ? c : Value.CompareTo(other.Value);
        }

        public bool Equals(CytezaAddress other) => other is not null && other.IsGroupAddress == IsGroupAddress && other.Value == Value;

        public override bool Equals(object obj) => Equals(obj as CytezaAddress);

        public override int GetHashCode() => (IsGroupAddress ? 0x10000 : 0) | Value;
    }

    public sealed class IndividualAddress : CytezaAddress
    {
        public IndividualAddress(ushort value) : base(value)
        {
        }

        public override bool IsGroupAddress => false;

        public int Area => Value >> 12;
        public int Line => (Value >> 8) & 0x0F;
        public int Device => Value & 0xFF;

        public override string ToString() => $"{Area}.{Line}.{Device}";
    }

    public sealed class GroupAddress : CytezaAddress
    {
        public GroupAddress(ushort value) : base(value)
        {
        }

        public override bool IsGroupAddress => true;

        public int Main => Value >> 11;
        public int Middle => (Value >> 8) & 0x07;
        public int Sub => Value & 0xFF;

        public override string ToString() => $"{Main}/{Middle}/{Sub}";
    }

    /// <summary>
    /// A device serial number: the manufacturer code (2 bytes) and a 4-byte number, shown as "0083:00000001".
    /// </summary>
    public sealed class SerialNumber : IEquatable<SerialNumber>
    {
        private readonly byte[] _bytes;

        public SerialNumber(byte[] bytes)
        {
            if (bytes == null || bytes.Length != 6)
                throw new ArgumentException("A serial number has 6 bytes", nameof(bytes));
            _bytes = (byte[])bytes.Clone();
        }

        public ushort Manufacturer => (ushort)((_bytes[0] << 8) | _bytes[1]);

        public byte[] ToArray() => (byte[])_bytes.Clone();

        public static SerialNumber Parse(string text)
        {
            var hex = text.Replace(":", "").Replace(" ", "");
            return new SerialNumber(Convert.FromHexString(hex));
        }

        public bool Equals(SerialNumber other) => other != null && Convert.ToHexString(other._bytes) == Convert.ToHexString(_bytes);

        public override bool Equals(object obj) => Equals(obj as SerialNumber);

        public override int GetHashCode() => ToString().GetHashCode();

        public override string ToString() => Convert.ToHexString(_bytes, 0, 2) + ":" + Convert.ToHexString(_bytes, 2, 4);
    }
}
