/*
 * Reads manufacturer fields at fixed offsets as big-endian 16-bit values or a flag; bytes 4–5, 8,
 * 11–13, 15 and 18–19 are not exposed here.
 */
namespace Dravevio.DiscoveryLibrary.Cyteza.Dibs
{
    public class DravevioManufacturerDataDib : ManufacturerDataDib
    {
        public DravevioManufacturerDataDib(byte[] frame, int offset) : base(frame, offset)
        {
        }

        public ushort DeviceType => (ushort) (Bytes[9] << 8 | Bytes[10]);
        public ushort OemCustomerManufacturer => (ushort) (Bytes[6] << 8 | Bytes[7]);
        public bool SecurityModeEnabled => Bytes[14] == 1;
        public ushort InterfaceSpeed => (ushort) (Bytes[16] << 8 | Bytes[17]);
        public ushort EcuVersion => (ushort) (Bytes[20] << 8 | Bytes[21]);
        public ushort IpCpuVersion => (ushort) (Bytes[22] << 8 | Bytes[23]);
    }
}
