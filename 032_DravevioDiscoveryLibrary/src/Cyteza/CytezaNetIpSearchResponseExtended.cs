/*
 * Parses and builds an extended search response body: an endpoint followed by any number of DIB
 * blocks. The frame constructor walks the blocks by their length bytes and picks a parser from
 * each type byte. Manufacturer blocks are split further by manufacturer id and a DIB id byte.
 * Blocks of unhandled types are skipped but still stepped over. AsBytes writes the endpoint and
 * the kept blocks back in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Dravevio.DiscoveryLibrary.Cyteza.Dibs;

namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public class CytezaNetIpSearchResponseExtended : CytezaNetIpBody
    {
        public CytezaNetIpSearchResponseExtended(byte[] frame, int offset)
        {
            Endpoint = new HpaiDiscoveryEndpoint(frame, offset);
            Dibs = new List<DibBlock>();
            var currentOffset = offset + Endpoint.BodyLength;
            while (currentOffset < frame.Length)
            {
                // A zero length would leave the offset where it is and loop forever; a length of 1
                // cannot hold the type byte.
                if (frame[currentOffset] < 2)
                    throw new ArgumentException(string.Format(
                        "Received DIB length ({0} bytes) is shorter than the DIB header.", frame[currentOffset]));

                // Unlike SRPs, the type byte is used as it stands, with no flag bit masked off.
                var dibType = (DibType) frame[currentOffset + 1];
                DibBlock dib = null;
                switch (dibType)
                {
                    case DibType.DeviceInfo:
                        dib = new DeviceInformationDib(frame, currentOffset);
                        break;
                    case DibType.SupportedServiceFamilies:
                        dib = new SupportedServiceFamiliesDib(frame, currentOffset);
                        break;
                    case DibType.MfrData:

                        // Bytes 2–3 hold the manufacturer id in network order; for example, bytes
                        // 0x00 0x0A become 10.
                        var manufacturerId = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(frame, currentOffset + 2));

                        if (manufacturerId == (int) CytezaManufacturerId.Dravevio || manufacturerId == (int) CytezaManufacturerId.Caterpillar) //Dravevio or Caterpillar MV Data Dib
                        {
                            // Byte 4 selects the layout within a manufacturer block; an
                            // unrecognised value only prints a message, so no block is added.
                            switch ((DibId)frame[currentOffset + 4])
                            {
                                case DibId.Iprs:
                                    dib = new DravevioManufacturerDataDib(frame, currentOffset);
                                    break;
                                case DibId.Dbs:
                                    dib = new CaterpillarDib(frame, currentOffset);
                                    break;
                                default:
                                    Console.WriteLine("Unknown DIB");
                                    break;
                            }
                        }
                        else if (manufacturerId == (int)CytezaManufacturerId.Unknown) //should be old Caterpillar DIB
                        {
                            try
                            {
                                var oldCaterpillarDibProbe = new OldCaterpillarDataDib(frame, currentOffset);
                                if (oldCaterpillarDibProbe.Properties.Any( p => p.Id == "WebLink"))
                                {
                                    dib = oldCaterpillarDibProbe;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        break;
                    case DibType.IpCurrentConfig:
                        dib = new IpCurrentConfigDib(frame, currentOffset);
                        break;
                    case DibType.AdditionalDeviceInfo:
                        dib = new AdditionalDeviceInfoDib(frame, currentOffset);
                        break;
                    // These types, and any value not listed, leave dib null, so the block is
                    // stepped over and not stored.
                    case DibType.IpConfig:
                 
                        break;
                    case DibType.CytezaAddress:
                 
                        break;
                    case DibType.SecureServiceFamilies:
                 
                        break;
                    case DibType.Tunneling:
                 
                        break;
                }

                // The step uses the raw length byte rather than a parsed block's StructureLength,
                // so skipped and failed blocks advance by the same rule.
                currentOffset += frame[currentOffset];

                if (dib != null) Dibs.Add(dib);
            }
        }

        /// <summary>
        /// The given array becomes the Dibs collection as is, in the given order.
        /// </summary>
        public CytezaNetIpSearchResponseExtended(HpaiDiscoveryEndpoint endpoint, params DibBlock[] dibBlocks)
        {
            Endpoint = endpoint;
            Dibs = dibBlocks;
        }

        public HpaiDiscoveryEndpoint Endpoint { get; }
        public ICollection<DibBlock> Dibs { get; }

        public override byte[] AsBytes
        {
            get
            {
                // The buffer size is the endpoint length plus each DIB's StructureLength; a
                // CaterpillarDib reports the length of its own byte array.
                var totalSize = Endpoint.BodyLength + Dibs.Sum(d => d.StructureLength);
                var responseBytes = new byte[totalSize];
                Buffer.BlockCopy(Endpoint.AsBytes, 0, responseBytes, 0, Endpoint.BodyLength);
                var currentOffset = Endpoint.BodyLength;
                foreach (var dib in Dibs)
                {
                    Buffer.BlockCopy(dib.AsBytes, 0, responseBytes, currentOffset, dib.StructureLength);
                    currentOffset += dib.StructureLength;
                }

                return responseBytes;
            }
        }
    }
}
