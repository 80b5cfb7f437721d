/*
 * Supplies the bootloader communication that a FirmwareUpdater fetches once at construction.
 */
using Extension.Calbevio.FirmwareUpdate;

namespace Extension.Calbevio.Model
{
    public interface IBootLoaderCommunicationProvider
    {
        IBootLoaderCommunication GetBootLoaderCommunication();
    }
}
