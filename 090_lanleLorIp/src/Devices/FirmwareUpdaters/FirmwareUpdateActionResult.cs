/*
 * Outcome of one update action; InProgress, value 0, is the default.
 */
namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public enum FirmwareUpdateActionResult
    {
        InProgress,
        Failed,
        Succeeded
    }
}
