/*
 * Kind of boot telegram; each kind is written to its own property id.
 */
namespace Extension.Calbevio.Firmware
{
    public enum TelegramType
    {
        Normal,
        Short,
        BootBase,
        End
    }
}
