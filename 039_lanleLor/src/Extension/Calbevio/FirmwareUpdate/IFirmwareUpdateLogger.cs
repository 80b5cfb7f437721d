/*
 * Receives free-text log lines produced while a firmware update runs.
 */
namespace Extension.Calbevio.FirmwareUpdate
{
    public interface IFirmwareUpdateLogger
    {
        void Log(string message);
    }
}
