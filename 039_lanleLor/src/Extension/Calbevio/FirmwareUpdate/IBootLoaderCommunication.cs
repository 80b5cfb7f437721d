/*
 * Device operations the update states use: start boot mode, read the bootloader version, send
 * telegrams and poll the boot state, with hardware or in the demo.
 */
using Extension.Calbevio.Firmware;
using Extension.Calbevio.FirmwareUpdate.States;
using Extension.Calbevio.Model;

namespace Extension.Calbevio.FirmwareUpdate
{
    public interface IBootLoaderCommunication
    {
        BootState GetBootState();

        BootloaderInformation ReadVersionInformation();

        void SendBootStart();

        void SendTelegram(Telegram telegram);
    }
}
