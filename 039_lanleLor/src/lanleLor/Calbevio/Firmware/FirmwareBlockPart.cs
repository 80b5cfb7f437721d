/*
 * Selects the last WriteProperty argument in FalconBootLoaderCommunication: Lower gives 1, Upper
 * gives 9.
 */
namespace lanleLor.Calbevio.Firmware
{
    public enum FirmwareBlockPart
    {
        Lower,
        Upper
    }
}
