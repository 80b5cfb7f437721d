/*
 * Builds or reads a DIB that lists service families, each with one version byte, stored as
 * family/version byte pairs that begin at index 2 of Bytes.
 */
using System.Collections.Generic;

namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    public class SupportedServiceFamiliesDib : DibBlock
    {
        public SupportedServiceFamiliesDib(byte[] frame, int offset) : base(frame, offset)
        {

        }
        
        /// <summary>
        /// The length is 2 plus 2 per entry, so three families give 8 bytes, with pairs at indexes
        /// 2-3, 4-5 and 6-7, in the collection's enumeration order.
        /// </summary>
        public SupportedServiceFamiliesDib(ICollection<KeyValuePair<ServiceFamily, byte>> serviceFamilyVersions)
            : base((byte)(2+serviceFamilyVersions.Count*2), DibType.SupportedServiceFamilies)
        {
            var i = 0;
            foreach (var sfv in serviceFamilyVersions)
            {
                var sIndex = i*2+2;
                Bytes[sIndex] = (byte) sfv.Key;
                Bytes[sIndex + 1] = sfv.Value;
                i++;
            }
        }

        public IDictionary<ServiceFamily, byte> SupportedServiceFamilies
        {
            get
            {
                var result = new Dictionary<ServiceFamily, byte>();
                // Walks the pairs up to StructureLength; if a family appears twice, Dictionary.Add
                // throws.
                for (var i = 2; i < StructureLength; i += 2)
                    result.Add((ServiceFamily) Bytes[i], Bytes[i + 1]);
                return result;
            }
        }
    }
}
