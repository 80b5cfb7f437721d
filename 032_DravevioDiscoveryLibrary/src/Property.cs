/*
 * A named property pairing a string identifier with a raw byte value.
 */
namespace Dravevio.DiscoveryLibrary
{
    public class Property
    {
        public string Id { get; set; }

        public byte[] Value { get; set; }
    }
}
