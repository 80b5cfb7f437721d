/*
 * Exposes an object's byte form through one read-only property.
 */
namespace Dravevio.DiscoveryLibrary.Cyteza
{
    public interface IAsBytes
    {
        byte[] AsBytes { get; }
    }
}
