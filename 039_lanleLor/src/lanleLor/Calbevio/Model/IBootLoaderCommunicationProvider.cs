/*
 * Supplies the bootloader communication. FirmwareUpdater asks for it once, in its constructor.
 */
using lanleLor.Calbevio.FirmwareUpdate;

namespace lanleLor.Calbevio.Model
{
    public interface IBootLoaderCommunicationProvider
    {
        /// <summary>
        /// Returns low-level boot loader communication
        /// </summary>
        IBootLoaderCommunication GetBootLoaderCommunication();
    }
}
