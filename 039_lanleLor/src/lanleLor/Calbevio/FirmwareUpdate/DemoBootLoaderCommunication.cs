using System.Threading;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.FirmwareUpdate.States;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.FirmwareUpdate
{
    public class DemoBootLoaderCommunication : IBootLoaderCommunication
    {
        private BootState _bootState;

        public BootState GetBootState()
        {
            return _bootState;
        }

        public BootloaderInformation ReadVersionInformation()
        {
            return new BootloaderInformation(new byte[] {1, 0, 0, 0, 0, 0, 1});
        }

        public void SendBootStart()
        {
            _bootState = BootState.WaitingForNextTelegram;
        }

        public void SendBootBase(Telegram baseAddressAndData)
        {
            _bootState = BootState.WaitingForNextTelegram;
        }

        public void SendTelegram(Telegram telegram)
        {
            Thread.Sleep(1);
            _bootState = BootState.WaitingForNextTelegram;
        }
    }
}
