/*
 * Parses and builds an extended search request body made of an endpoint followed by a run of SRP
 * blocks. The frame constructor lets the base class read the endpoint. It then walks the remaining
 * bytes one block at a time, picks a block class from the type byte and advances by each block's
 * declared length until the frame ends. The second constructor takes ready-made blocks. AsBytes
 * writes the endpoint and then every block in collection order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravevio.DiscoveryLibrary.Cyteza.Srps;

namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public class CytezaNetIpSearchRequestExtended : CytezaNetIpSearchRequest
    {
        public CytezaNetIpSearchRequestExtended(byte[] frame, int offset) : base(frame, offset)
        {
            Srps = new List<SrpBlock>();
            var currentOffset = offset + Endpoint.BodyLength;
            while (currentOffset < frame.Length)
            {
                // A length below 2 cannot cover the length and type bytes. A zero length would
                // also stop the offset from advancing and loop forever.
                if (frame[currentOffset] < 2)
                    throw new ArgumentException(string.Format(
                        "Received SRP length ({0} bytes) is shorter than the SRP header.", frame[currentOffset]));

                SrpBlock srpBlock;
                // Masking with 127 drops the top bit, which SrpBlock treats as the mandatory flag,
                // so type bytes 0x83 and 0x03 select the same block class.
                var type = (TypeCode)(byte)(frame[currentOffset + 1] & 127);
                switch (type)
                {
                    case TypeCode.SelectByProgrammingMode:
                        srpBlock = new SelectByProgrammingModeSrp(frame, currentOffset);
                        break;
                    case TypeCode.SelectByMacAddress:
                        srpBlock = new SelectByMacAddressSrp(frame, currentOffset);
                        break;
                    case TypeCode.SelectByServiceSrp:
                        srpBlock = new SelectByServiceSrp(frame, currentOffset);
                        break;
                    case TypeCode.RequestDibs:
                        srpBlock = new RequestDibsSrp(frame, currentOffset);
                        break;
                    case TypeCode.Invalid:
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Each block copies exactly its declared length, so a block that claims more bytes
                // than remain makes its base constructor throw.
                currentOffset += srpBlock.StructureLength;

                Srps.Add(srpBlock);
            }
        }

        public CytezaNetIpSearchRequestExtended(HpaiDiscoveryEndpoint endpoint, ICollection<SrpBlock> srps) : base(endpoint)
        {
            Srps = srps;
        }

        public ICollection<SrpBlock> Srps { get; }

        /// <summary>
        /// Flattens the DIB codes from every RequestDibs block, in block order.
        /// </summary>
        public IEnumerable<DibType> RequestedDibCodes => Srps.OfType<RequestDibsSrp>().SelectMany(srp => srp.Dibs);

        public override byte[] AsBytes
        {
            get
            {
                // The buffer size is the endpoint length plus every block's declared length, which
                // is also where the loop below leaves its offset.
                var totalLength = Endpoint.BodyLength + Srps.Sum(s => s.StructureLength);
                var bytes = new byte[totalLength];

                Buffer.BlockCopy(Endpoint.AsBytes, 0, bytes, 0, Endpoint.BodyLength);
                var currentOffset = Endpoint.BodyLength;
                foreach (var srp in Srps)
                {
                    Buffer.BlockCopy(srp.AsBytes, 0, bytes, currentOffset, srp.StructureLength);
                    currentOffset += srp.StructureLength;
                }

                return bytes;
            }
        }
    }
}
