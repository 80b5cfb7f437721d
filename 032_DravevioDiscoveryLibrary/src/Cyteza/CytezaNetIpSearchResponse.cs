/*
 * Holds a basic search response body: an endpoint, then a device-information DIB, then a
 * supported-service-families DIB, in that fixed order. The frame constructor reads each part at
 * the offset where the previous one ends. AsBytes writes the three parts back in the same order.
 */
using Dravevio.DiscoveryLibrary.Cyteza.Dibs;

namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public class CytezaNetIpSearchResponse : CytezaNetIpBody
    {
        public CytezaNetIpSearchResponse(byte[] frame, int offset)
        {
            Endpoint = new HpaiDiscoveryEndpoint(frame, offset);
            // Each part starts where the previous one ends, so the endpoint's body length and the
            // device block's own length byte decide every later offset.
            DeviceInformation = new DeviceInformationDib(frame, offset + Endpoint.BodyLength);
            SupportedServiceFamilies = new SupportedServiceFamiliesDib(frame,
                offset + Endpoint.BodyLength + DeviceInformation.StructureLength);
        }

        public CytezaNetIpSearchResponse(HpaiDiscoveryEndpoint endpoint, DeviceInformationDib deviceInformation,
            SupportedServiceFamiliesDib supportedServiceFamilies)
        {
            Endpoint = endpoint;
            DeviceInformation = deviceInformation;
            SupportedServiceFamilies = supportedServiceFamilies;
        }

        public HpaiDiscoveryEndpoint Endpoint { get; }
        public DeviceInformationDib DeviceInformation { get; }
        public SupportedServiceFamiliesDib SupportedServiceFamilies { get; }

        public override byte[] AsBytes
        {
            get
            {
                // The sum of the three lengths fixes the buffer size; each copy starts at the
                // running sum of the parts before it.
                var totalSize = Endpoint.BodyLength + DeviceInformation.StructureLength +
                                SupportedServiceFamilies.StructureLength;
                var responseBytes = new byte[totalSize];
                 System.Buffer.BlockCopy(Endpoint.AsBytes, 0, responseBytes, 0, Endpoint.BodyLength);
                 System.Buffer.BlockCopy(DeviceInformation.AsBytes, 0, responseBytes, Endpoint.BodyLength,
                    DeviceInformation.StructureLength);
                System.Buffer.BlockCopy(SupportedServiceFamilies.AsBytes, 0, responseBytes,
                    Endpoint.BodyLength + DeviceInformation.StructureLength, SupportedServiceFamilies.StructureLength);

                return responseBytes;
            }
        }
    }
}
