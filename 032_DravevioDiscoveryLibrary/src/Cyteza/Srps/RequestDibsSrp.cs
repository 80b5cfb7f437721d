/*
 * Builds or reads an SRP that lists requested DIB type codes, one byte each, after the two-byte
 * header.
 */
using System.Collections.Generic;
using Dravevio.DiscoveryLibrary.Cyteza.Dibs;

namespace Dravevio.DiscoveryLibrary.Cyteza.Srps
{
    public class RequestDibsSrp : SrpBlock
    {
        public RequestDibsSrp(byte[] frame, int offset) : base(frame, offset)
        {
        }
        
        /// <summary>
        /// The length is rounded up to an even size; for example, 3 codes give 2 + ceil(1.5) × 2 =
        /// 6, with the last byte left zero.
        /// </summary>
        public RequestDibsSrp(params DibType[] dibs) : base((byte) (2 + System.Math.Ceiling(dibs.Length / 2.0) * 2),
            TypeCode.RequestDibs, true)
        {
            for (var i = 0; i < dibs.Length; i++)
            {
                Bytes[2 + i] = (byte) dibs[i];
            }
        }

        public IEnumerable<DibType> Dibs
        {
            get
            {
                for (var i = 2; i < StructureLength; i++)
                {
                    // A zero in the last byte is treated as padding, so an odd code count reads
                    // back without an extra entry.
                    if (i == StructureLength - 1 && Bytes[i] == 0) break;
                    yield return (DibType)Bytes[i];
                }
            }
        }
    }
}
