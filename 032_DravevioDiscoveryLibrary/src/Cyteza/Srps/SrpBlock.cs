/*
 * Base storage for SRP blocks. Byte 0 holds the length. Byte 1 holds a 7-bit type code, with its
 * top bit as the mandatory flag. The frame constructor copies exactly the declared length; the
 * sized constructor makes a zeroed block and sets the header.
 */
using System;

namespace Dravevio.DiscoveryLibrary.Cyteza.Srps
{
    public abstract class SrpBlock : IAsBytes
    {
        protected readonly byte[] Bytes;

        protected SrpBlock(byte[] frame, int offset)
        {
            var length = frame[offset];
            if (frame.Length - offset < length)
                throw new ArgumentException(string.Format(
                    "Received SRP length ({0} bytes) is different than declared ({1} bytes).", frame.Length - offset,
                    length));

            Bytes = new byte[length];
            System.Buffer.BlockCopy(frame, offset, Bytes, 0, length);
        }

        protected SrpBlock(byte length, TypeCode typeCode, bool mandatory)
        {
            Bytes = new byte[length];
            StructureLength = length;
            TypeCode = typeCode;
            Mandatory = mandatory;
        }

        public byte StructureLength
        {
            get { return Bytes[0]; }
            set { Bytes[0] = value; }
        }

        public TypeCode TypeCode
        {
            get { return (TypeCode) (byte) (Bytes[1] & 127); }
            // Keeps the top bit, so setting the type does not change the mandatory flag.
            private set { Bytes[1] = (byte) ((Bytes[1] & 128) | (byte) value & 127); }
        }

        public bool Mandatory
        {
            get { return (Bytes[1] & 128) == 128; }
            // Changes only the top bit; for example, type byte 0x03 becomes 0x83 when set to
            // mandatory.
            set { Bytes[1] = (byte) (value ? Bytes[1] | 128 : Bytes[1] & 127); }
        }

        public byte[] AsBytes => Bytes;
    }
}
