/*
 * STAND-IN for the bus SDK (Cyteza.Falcon): bus addresses. An individual address is
 * area.line.device (4.4.8 bits), a group address main/middle/sub (5.3.8 bits); both convert to and
 * from their text form.
 */
using System;

namespace Cyteza.Falcon
{
    public struct IndividualAddress : IEquatable<IndividualAddress>
    {
        public IndividualAddress(ushort address)
        {
            Address = address;
        }

        public IndividualAddress(string text)
            : this(Parse(text).Address)
        {
        }

        public IndividualAddress(int area, int line, int device)
        {
            if (area < 0 || area > 15 || line < 0 || line > 15 || device < 0 || device > 255)
            {
                throw new ArgumentOutOfRangeException(nameof(device), "Individual address out of range.");
            }
            Address = (ushort)((area << 12) | (line << 8) | device);
        }

        public ushort Address { get; }

        public int Area => Address >> 12;

        public int Line => (Address >> 8) & 0x0F;

        public int Device => Address & 0xFF;

        public static IndividualAddress Parse(string text)
        {
            if (!TryParse(text, out IndividualAddress address))
            {
                throw new FormatException("Invalid individual address: " + text);
            }
            return address;
        }

        public static bool TryParse(string text, out IndividualAddress address)
        {
            address = default(IndividualAddress);
            string[] parts = text?.Trim().Split('.');
            if (parts == null || parts.Length != 3
                || !int.TryParse(parts[0], out int area) || !int.TryParse(parts[1], out int line) || !int.TryParse(parts[2], out int device)
                || area < 0 || area > 15 || line < 0 || line > 15 || device < 0 || device > 255)
            {
                return false;
            }
            address = new IndividualAddress(area, line, device);
            return true;
        }

        public static implicit operator IndividualAddress(string text) => Parse(text);

        public static implicit operator string(IndividualAddress address) => address.ToString();

        /// <summary>
        /// No address gives null text.
        /// </summary>
        public static explicit operator string(IndividualAddress? address) => address?.ToString();

        public static bool operator ==(IndividualAddress a, IndividualAddress b) => a.Address == b.Address;

        public static bool operator !=(IndividualAddress a, IndividualAddress b) => a.Address != b.Address;

        public bool Equals(IndividualAddress other) => Address == other.Address;

        public override bool Equals(object obj) => obj is IndividualAddress other && Equals(other);

        public override int GetHashCode() => Address;

        public override string ToString() => $"{Area}.{Line}.{Device}";
    }

    public struct GroupAddress : IEquatable<GroupAddress>
    {
        public GroupAddress(ushort address)
        {
            Address = address;
        }

        public GroupAddress(int main, int middle, int sub)
        {
            if (main < 0 || main > 31 || middle < 0 || middle > 7 || sub < 0 || sub > 255)
            {
                throw new ArgumentOutOfRangeException(nameof(sub), "Group address out of range.");
            }
            Address = (ushort)((main << 11) | (middle << 8) | sub);
        }

        public ushort Address { get; }

        public static GroupAddress Parse(string text)
        {
            string[] parts = text?.Trim().Split('/');
            if (parts == null || parts.Length != 3
                || !int.TryParse(parts[0], out int main) || !int.TryParse(parts[1], out int middle) || !int.TryParse(parts[2], out int sub))
            {
                throw new FormatException("Invalid group address: " + text);
            }
            return new GroupAddress(main, middle, sub);
        }

        public static implicit operator GroupAddress(string text) => Parse(text);

        public static bool operator ==(GroupAddress a, GroupAddress b) => a.Address == b.Address;

        public static bool operator !=(GroupAddress a, GroupAddress b) => a.Address != b.Address;

        public bool Equals(GroupAddress other) => Address == other.Address;

        public override bool Equals(object obj) => obj is GroupAddress other && Equals(other);

        public override int GetHashCode() => Address;

        public override string ToString() => $"{Address >> 11}/{(Address >> 8) & 0x07}/{Address & 0xFF}";
    }
}
