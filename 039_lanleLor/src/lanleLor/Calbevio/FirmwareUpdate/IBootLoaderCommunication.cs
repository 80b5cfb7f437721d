/*
 * Bus operations used by the update states. Each call blocks until it is done, and
 * FalconBootLoaderCommunication.GetBootState may throw WaitingForSensorResponseException.
 */
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.FirmwareUpdate.States;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.FirmwareUpdate
{
    /// <summary>
    /// Low-level communication interface for boot loader
    /// </summary>
    public interface IBootLoaderCommunication
    {
        BootState GetBootState();

        BootloaderInformation ReadVersionInformation();

        void SendBootStart();

        void SendTelegram(Telegram telegram);
    }
}
