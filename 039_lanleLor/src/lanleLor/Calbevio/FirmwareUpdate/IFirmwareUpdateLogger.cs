/*
 * Receives text lines from the update states as each step runs.
 */
namespace lanleLor.Calbevio.FirmwareUpdate
{
    /// <summary>
    /// Logger that allows logging of firmware update process
    /// </summary>
    public interface IFirmwareUpdateLogger
    {
        /// <summary>
        /// Called synchronously from the update loop thread.
        /// </summary>
        void Log(string message);
    }
}
