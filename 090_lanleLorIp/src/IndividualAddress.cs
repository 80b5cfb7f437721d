using System;
using System.Globalization;

namespace lanleLor.Ip
{
    /// <summary>A bus device's individual address: area (4 bits), line (4 bits) and device (8 bits), written "1.1.5".</summary>
    public class IndividualAddress
    {
        public IndividualAddress(ushort value)
        {
            Value = value;
        }

        public IndividualAddress(string address)
        {
            var parts = address.Trim().Split('.');
            if (parts.Length != 3)
                throw new FormatException($"'{address}' is not an individual address.");
            var area = byte.Parse(parts[0], CultureInfo.InvariantCulture);
            var line = byte.Parse(parts[1], CultureInfo.InvariantCulture);
            var device = byte.Parse(parts[2], CultureInfo.InvariantCulture);
            if (area > 15 || line > 15)
                throw new FormatException($"'{address}' is not an individual address.");
            Value = (ushort)((area << 12) | (line << 8) | device);
        }

        public ushort Value { get; }

        public override string ToString() => $"{Value >> 12}.{(Value >> 8) & 0x0F}.{Value & 0xFF}";

        public override bool Equals(object obj) => obj is IndividualAddress other && other.Value == Value;

        public override int GetHashCode() => Value;
    }
}
