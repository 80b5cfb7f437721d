/*
 * Search request body that holds one discovery endpoint, parsed from the frame at the given offset
 * or passed in directly. Its bytes are the endpoint's bytes.
 */
namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public class CytezaNetIpSearchRequest : CytezaNetIpBody
    {
        public CytezaNetIpSearchRequest(byte[] frame, int offset)
        {
            Endpoint = new HpaiDiscoveryEndpoint(frame, offset);
        }

        public CytezaNetIpSearchRequest(HpaiDiscoveryEndpoint endpoint)
        {
            Endpoint = endpoint;
        }

        public HpaiDiscoveryEndpoint Endpoint { get; }

        public override byte[] AsBytes => Endpoint.AsBytes;
    }
}
