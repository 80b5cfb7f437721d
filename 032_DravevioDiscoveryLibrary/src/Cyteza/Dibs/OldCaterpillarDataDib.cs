/*
 * Holds a manufacturer DIB in an older format: a list of properties, each written as a
 * length-prefixed UTF-8 id and a length-prefixed byte value, starting at offset 4. A block can be
 * built from properties, sized first by GetSize and then filled in order. It can also be converted
 * from another block of this type or from a CaterpillarDib. The Properties getter reads the list
 * back until it reaches a zero byte or the end of the block.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    [Obsolete("Please use new format for CaterpillarDIB")]
    public class OldCaterpillarDataDib : ManufacturerDataDib
    {
        public OldCaterpillarDataDib(byte[] frame, int offset) : base(frame, offset)
        {
        }

        public OldCaterpillarDataDib(ICollection<Property> properties) : base(GetSize(properties), CytezaManufacturerId.Unknown)
        {
            // Offsets 0–3 hold the length, the type and the manufacturer id set by the base
            // constructor.
            var currentOffset = 4;
            foreach (var p in properties)
            {
                var propertyLength = Encoding.UTF8.GetByteCount(p.Id);
                // The same checks run in GetSize before the buffer exists, so they fail there
                // first.
                if (propertyLength > 255) throw new ArgumentOutOfRangeException($"Property's '{p.Id}' Id is too long (max allowed length is 255 bytes)");
                Bytes[currentOffset] = (byte) propertyLength;
                currentOffset++;
                Buffer.BlockCopy(Encoding.UTF8.GetBytes(p.Id), 0, Bytes, currentOffset, propertyLength);
                currentOffset += propertyLength;

                if (p.Value.Length > 255) throw new ArgumentOutOfRangeException($"Property's '{p.Id}' Value is too long (max allowed length is 255 bytes)");
                Bytes[currentOffset] = (byte) p.Value.Length;
                currentOffset++;
                Buffer.BlockCopy(p.Value, 0, Bytes, currentOffset, p.Value.Length);
                currentOffset += p.Value.Length;
            }
        }

        public OldCaterpillarDataDib(DibBlock dib) : this(ToProperties(dib))
        {
        }

        private static ICollection<Property> ToProperties(DibBlock dib)
        {
            switch (dib)
            {
                case OldCaterpillarDataDib oldDib:
                    return oldDib.Properties;
                case CaterpillarDib caterpillarDib:
                    // Only the web URL is carried over, as a "WebLink" property; a null URL
                    // becomes an empty value.
                    return new List<Property> { new Property { Id = "WebLink", Value = Encoding.UTF8.GetBytes(caterpillarDib.WebUrl ?? string.Empty) } };
                default:
                    // Any other block, or null, throws; for null the message has an empty type.
                    throw new ArgumentException($"A {dib?.DescriptionTypeCode} DIB has no Caterpillar data.");
            }
        }

        public ICollection<Property> Properties
        {
            get
            {
                var properties = new List<Property>();
                var i = 4;
                while (i < StructureLength)
                {
                    // A zero id length ends the list; this also stops at the padding byte GetSize
                    // may add.
                    if (Bytes[i] == 0x00)
                        break;

                    var property = new Property();
                    property.Id = Encoding.UTF8.GetString(Bytes, i + 1, Bytes[i]);
                    // Skips the id's length byte and its bytes, landing on the value's length
                    // byte.
                    i += Bytes[i] + 1;
                    property.Value = new byte[Bytes[i]];
                    Buffer.BlockCopy(Bytes, i + 1, property.Value, 0, Bytes[i]);
                    i += Bytes[i] + 1;
                    properties.Add(property);
                }

                return properties;
            }
        }

        private static byte GetSize(ICollection<Property> properties)
        {
            var length = 4;
            foreach (var p in properties)
            {
                var propertyLength = Encoding.UTF8.GetByteCount(p.Id);
                if (propertyLength > 255) throw new ArgumentOutOfRangeException($"Property's '{p.Id}' Id is too long (max allowed length is 255 bytes)");
                length += propertyLength + 1;

                if (p.Value.Length > 255) throw new ArgumentOutOfRangeException($"Property's '{p.Id}' Value is too long (max allowed length is 255 bytes)");
                length += p.Value.Length + 1;
            }

            // Rounds the length up to an even number; for example, id "WebLink" (7 bytes) with a
            // 4-byte value gives 4 + 8 + 5 = 17, which becomes 18 with a trailing zero byte.
            if (length % 2 == 1) length++;

            if (length > 255)  throw new ArgumentOutOfRangeException("Total length is to large (max allowed length is 255 bytes)");

            return (byte)length;
        }
    }
}
