/*
 * Wraps a 16-bit manufacturer number, parsing it from and printing it as M- followed by four hex
 * digits, and compares instances by value.
 */
namespace Cyteza.Ets.OnlineCatalog.Download.IndexFile.CytezaProdGeneration
{
    using System;
    using System.Globalization;

    public class ManufacturerId : IEquatable<ManufacturerId>
    {
        private readonly ushort _cytezaManufacturerId;

        public ushort CytezaManufacturerId
        {
            get { return _cytezaManufacturerId; }
        }

        /// <summary>
        /// Reads the four characters after the first two as hex, so "M-0083" gives 131. Characters
        /// past the sixth are ignored. A shorter string throws ArgumentOutOfRangeException, and
        /// non-hex text throws FormatException.
        /// </summary>
        public ManufacturerId(string id)
        {
            _cytezaManufacturerId = Convert.ToUInt16(id.Substring(2, 4), 16);
        }

        public ManufacturerId(ushort cytezaManufacturerId)
        {
            _cytezaManufacturerId = cytezaManufacturerId;
        }

        /// <summary>
        /// Pads to four uppercase hex digits, so 131 prints as M-0083 and parses back to the same
        /// value.
        /// </summary>
        public override string ToString()
        {
            return string.Format("M-{0}", _cytezaManufacturerId.ToString("X4", CultureInfo.InvariantCulture));
        }

        public bool Equals(ManufacturerId other)
        {
            return _cytezaManufacturerId == other._cytezaManufacturerId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type match is required, so an instance of a derived type never equals a
            // ManufacturerId.
            if (obj.GetType() != typeof(ManufacturerId))
            {
                return false;
            }
            return Equals((ManufacturerId)obj);
        }

        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// object.Equals handles null on either side and otherwise defers to the override above.
        /// </summary>
        public static bool operator ==(ManufacturerId left, ManufacturerId right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ManufacturerId left, ManufacturerId right)
        {
            return !Equals(left, right);
        }
    }
}
