/*
 * Base storage for DIB blocks: byte 0 holds the length, byte 1 the type, and subclasses read
 * fields from the rest. The frame constructor copies exactly the declared length, and the sized
 * constructor creates a zeroed block with its header set. The parameterless constructor leaves
 * Bytes null, so subclasses using it must override AsBytes and StructureLength.
 */
using System;

namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    public abstract class DibBlock : IAsBytes
    {
        protected readonly byte[] Bytes;

        protected DibBlock(byte[] frame, int offset)
        {
            var length = frame[offset];
            // A declared length running past the end of the frame throws before anything is
            // copied.
            if (frame.Length - offset < length)
                throw new ArgumentException(string.Format(
                    "Received DIB length ({0} bytes) is different than declared ({1} bytes).", frame.Length - offset,
                    length));

            Bytes = new byte[length];
            System.Buffer.BlockCopy(frame, offset, Bytes, 0, length);
        }
        
        protected DibBlock(byte length, DibType dibType)
        {
            Bytes = new byte[length];
            StructureLength = length;
            DescriptionTypeCode = dibType;
        }
        
        protected DibBlock()
        {
            
        }

        public virtual byte StructureLength
        {
            get => Bytes[0];
            private set => Bytes[0] = value;
        }

        public DibType DescriptionTypeCode
        {
            // Reads through AsBytes, so it still works for subclasses that keep their bytes
            // elsewhere.
            get => (DibType) AsBytes[1];
            private set => Bytes[1] = (byte) value;
        }

        public virtual byte[] AsBytes => Bytes;
    }
}
