/*
 * Exposes the bus state held in the lowest bit of the byte after this block's two-byte header.
 */
namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    public class AdditionalDeviceInfoDib : DibBlock
    {
        public AdditionalDeviceInfoDib(byte[] frame, int offset) : base(frame, offset)
        {
        }

        public BusState BusState { get => (BusState) (byte)(Bytes[2] & 0x01) ; }
    }
}
