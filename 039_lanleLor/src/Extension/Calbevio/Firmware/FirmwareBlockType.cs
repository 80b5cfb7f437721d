/*
 * Byte codes naming the kind of a firmware record, not in declaration order.
 */
namespace Extension.Calbevio.Firmware
{
    public enum FirmwareBlockType : byte
    {
        RecordStart = 0x02,
        Data = 0x00,
        RecordEnd = 0x01,
        Unknown = 0x05
    }
}
