/*
 * A value type naming an application by a 16-bit manufacturer id, a 16-bit application number and
 * an 8-bit version, convertible to and from a 5-byte array. The byte-array constructor, the
 * implicit conversion and FromByteArray all go through the same length check and big-endian
 * decoding. AsBytes writes the same layout back, so decoding and then encoding yields an equal
 * value and equal bytes. Equality and hashing use all three fields, so the struct works as a
 * dictionary key.
 */
using System;
using System.IO;

namespace Cyteza.Ets.OnlineCatalog.Download
{
    public struct ApplicationIdentifier : IEquatable<ApplicationIdentifier>
    {
        public ushort ManufacturerId
        {
            get { return _manufacturerId; }
        }

        private readonly ushort _manufacturerId;
        private readonly ushort _applicationNumber;
        private readonly byte _applicationVersion;

        public bool Equals(ApplicationIdentifier other)
        {
            return other._manufacturerId == _manufacturerId && other._applicationNumber == _applicationNumber && other._applicationVersion == _applicationVersion;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Exact type match rejects boxed values of any other type; a null obj was already
            // turned away above.
            if (obj.GetType() != typeof(ApplicationIdentifier)) return false;
            return Equals((ApplicationIdentifier)obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the multiply-by-397 steps wrap on overflow instead of throwing,
            // should the project enable overflow checking.
            unchecked
            {
                var result = _manufacturerId.GetHashCode();
                result = (result * 397) ^ _applicationNumber.GetHashCode();
                result = (result * 397) ^ _applicationVersion.GetHashCode();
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
            // Arrays shorter or longer than 5 bytes are rejected, so the fixed indexes below
            // cannot go out of range.
            if (bytes.Length != 5)
            {
                throw new ArgumentException("ApplicationIdentifier must contain 5 bytes");
            }
            // Big-endian decoding, e.g. bytes {0x00,0x83,0x01,0x2A,0x05} give manufacturer 0x0083
            // = 131, application number 0x012A = 298 and version 5.
            _manufacturerId = (ushort)((bytes[0] << 8) | bytes[1]);
            _applicationNumber = (ushort)((bytes[2] << 8) | bytes[3]);
            _applicationVersion = bytes[4];
        }

        /// <summary>
        /// Because this conversion is implicit, assigning a null or wrong-length array throws from
        /// the constructor at the assignment.
        /// </summary>
        public static implicit operator ApplicationIdentifier(byte[] bytes)
        {
            return new ApplicationIdentifier(bytes);
        }

        public static ApplicationIdentifier FromByteArray(byte[] bytes)
        {
            return new ApplicationIdentifier(bytes);
        }

        public byte[] AsBytes
        {
            get
            {
                using(var stream = new MemoryStream())
                using(var writer = new BinaryWriter(stream))
                {
                    // The high byte is written before the low byte, mirroring the constructor so a
                    // round trip returns the same identifier.
                    writer.Write((byte)(_manufacturerId >> 8));
                    writer.Write((byte)(_manufacturerId & 0xff));
                    writer.Write((byte)(_applicationNumber >> 8));
                    writer.Write((byte)(_applicationNumber & 0xff));
                    writer.Write(_applicationVersion);
                    return stream.ToArray();
                }
            }
        }
    }
}
