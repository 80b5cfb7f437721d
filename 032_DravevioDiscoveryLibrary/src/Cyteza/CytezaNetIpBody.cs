/*
 * Abstract base for frame bodies; each subclass supplies its own serialized bytes.
 */
namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public abstract class CytezaNetIpBody : IAsBytes
    {
        public abstract byte[] AsBytes { get; }
    }
}
