/*
 * Byte values are set explicitly, so a raw byte casts directly to a block kind.
 */
namespace lanleLor.Calbevio.Firmware
{
    public enum FirmwareBlockType : byte
    {
        RecordStart = 0x02,
        Data = 0x00,
        RecordEnd = 0x01,
        Unknown = 0x05
    }
}
