/*
 * Identifies an application by manufacturer id, application number and version byte. It converts
 * to and from a 5-byte big-endian form and formats itself as text. Equality, hashing and the ==
 * and != operators all compare the same three fields, so two values built from equal bytes are
 * interchangeable as dictionary keys.
 */
using System;

namespace Cyteza.Ets.OnlineCatalog.Download
{
    public struct ApplicationIdentifier : IEquatable<ApplicationIdentifier>
    {
        private readonly ushort _manufacturerId;
        private readonly ushort _applicationNumber;
        private readonly byte _applicationVersion;

        public override string ToString()
        {
            // Hex fields are zero-padded to fixed widths; manufacturer 0x0083, number 0x0012 and
            // version 0x21 give "M-0083_A-0012-21". The index written as 01 is the same as 1.
            return string.Format("M-{0:X4}_A-{01:X4}-{02:X2}", _manufacturerId, _applicationNumber, _applicationVersion);
        }

        public ushort ManufacturerId
        {
            get { return _manufacturerId; }
        }

        public bool Equals(ApplicationIdentifier other)
        {
            return other._manufacturerId == _manufacturerId && other._applicationNumber == _applicationNumber && other._applicationVersion == _applicationVersion;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // The exact-type check makes any boxed value of another type compare unequal, even one
            // holding the same numbers.
            if (obj.GetType() != typeof(ApplicationIdentifier)) return false;
            return Equals((ApplicationIdentifier) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the three fields with the multiplier 397; unchecked lets the multiply
                // wrap around instead of throwing on overflow.
                int result = _manufacturerId.GetHashCode();
                result = (result*397) ^ _applicationNumber.GetHashCode();
                result = (result*397) ^ _applicationVersion.GetHashCode();
                return result;
            }
        }

        public static bool operator ==(ApplicationIdentifier left, ApplicationIdentifier right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ApplicationIdentifier left, ApplicationIdentifier right)
        {
            return !left.Equals(right);
        }

        public ushort ApplicationNumber
        {
            get { return _applicationNumber; }
        }

        public byte ApplicationVersion
        {
            get { return _applicationVersion; }
        }

        public string ApplicationVersionString
        {
            get
            {
                // The version byte is read as two 4-bit halves: 0x21 becomes "2.1" and 0x0F
                // becomes "0.15". An application number of 0 yields "-" whatever the version.
                return _applicationNumber == 0
                    ? "-"
                    : string.Format("{0}.{1}",
                                    (_applicationVersion & ((byte) 240)) >> 4,
                                    (_applicationVersion & ((byte) 15)));
            }
        }

        public ApplicationIdentifier(ushort manufacturerId, ushort applicationNumber, byte applicationVersion)
        {
            _manufacturerId = manufacturerId;
            _applicationNumber = applicationNumber;
            _applicationVersion = applicationVersion;
        }

        public ApplicationIdentifier(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException("bytes");
            }

            // Only exactly 5 bytes are accepted: 2 for the manufacturer, 2 for the number and 1
            // for the version.
            if (bytes.Length != 5)
            {
                throw new ArgumentException("ApplicationIdentifier must contain 5 bytes");
            }

            // Big-endian: bytes {0x00, 0x83} give manufacturer 0x0083 (131).
            _manufacturerId = (ushort) ((bytes[0] << 8) | bytes[1]);
            _applicationNumber = (ushort) ((bytes[2] << 8) | bytes[3]);
            _applicationVersion = bytes[4];
        }

        /// <summary>
        /// The implicit conversion throws the same exceptions as the constructor for a null or
        /// wrong-length array.
        /// </summary>
        public static implicit operator ApplicationIdentifier(byte[] bytes)
        {
            return new ApplicationIdentifier(bytes);
        }

        public static ApplicationIdentifier FromByteArray(byte[] bytes)
        {
            return new ApplicationIdentifier(bytes);
        }

        /// <summary>
        /// Returns the raw 5-byte array of the application identifier.
        /// Position 0,1: EtsManufacturerId
        /// Position 2,3: EtsApplicationId
        /// Position 4: EtsApplicationVersion
        /// </summary>
        public byte[] AsBytes
        {
            get
            {
                using (var memStream = new System.IO.MemoryStream())
                using (var writer = new System.IO.BinaryWriter(memStream))
                {
                    // Writes the high byte before the low byte, mirroring the byte-array
                    // constructor, so passing AsBytes back in gives an equal value.
                    writer.Write((byte) (_manufacturerId >> 8));
                    writer.Write((byte) (_manufacturerId & 0xff));
                    writer.Write((byte) (_applicationNumber >> 8));
                    writer.Write((byte) (_applicationNumber & 0xff));
                    writer.Write(_applicationVersion);
                    return memStream.ToArray();
                }
            }
        }
    }
}
