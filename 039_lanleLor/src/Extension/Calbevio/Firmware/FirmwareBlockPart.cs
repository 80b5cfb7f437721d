/*
 * Half of a firmware block a telegram holds; it selects the element count when the telegram is
 * written.
 */
namespace Extension.Calbevio.Firmware
{
    public enum FirmwareBlockPart
    {
        Lower,
        Upper
    }
}
