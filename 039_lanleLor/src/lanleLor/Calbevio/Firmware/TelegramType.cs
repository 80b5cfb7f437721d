/*
 * Each value maps to its own write property id in FalconBootLoaderCommunication.GetPropertyId.
 */
namespace lanleLor.Calbevio.Firmware
{
    public enum TelegramType
    {
        Normal,
        Short,
        BootBase,
        End
    }
}
