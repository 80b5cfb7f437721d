using System;
using System.Globalization;
using System.Linq;

namespace lanleLor.Utils
{
    /// <summary>A device's MAC address; written as six hexadecimal bytes separated by colons.</summary>
    public class MACAddress
    {
        public static readonly MACAddress DefaultAddress = new MACAddress(new byte[6]);

        public MACAddress(byte[] rawBytes)
        {
            RawBytes = rawBytes.ToArray();
        }

        /// <summary>Parses "00:0C:DE:04:50:A7" (colons, dashes or no separators).</summary>
        public MACAddress(string address)
        {
            var hex = address.Trim().Replace(":", string.Empty).Replace("-", string.Empty);
            if (hex.Length != 12)
                throw new FormatException($"'{address}' is not a MAC address.");
            RawBytes = Enumerable.Range(0, 6).Select(i => byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber)).ToArray();
        }

        public byte[] RawBytes { get; }

        public override string ToString() => string.Join(":", RawBytes.Select(b => b.ToString("X2")));

        public override bool Equals(object obj) => obj is MACAddress other && RawBytes.SequenceEqual(other.RawBytes);

        public override int GetHashCode() => RawBytes.Aggregate(17, (hash, b) => hash * 31 + b);
    }
}
