/*
 * Runs the update without hardware. Every call returns at once, and telegram sends pause for one
 * millisecond. The boot state always reads WaitingForNextTelegram, so the state machine never
 * meets a retry or an error here. The version read returns a fixed seven-byte array.
 */
using lanleLor.Communication;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.FirmwareUpdate.States;
using Extension.Calbevio.Model;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.ProcessingUnits;
using lanleLor.Communication.PropertiesGenerator;

namespace Extension.Calbevio.FirmwareUpdate
{
    public class DemoBootLoaderCommunication: IBootLoaderCommunication
    {
        /// <summary>
        /// Defaults to zero, which is WaitingForNextTelegram, so GetBootState returns that value
        /// even before SendBootStart.
        /// </summary>
        private BootState _bootState;

        public BootState GetBootState()
        {
            return _bootState;
        }

        public BootloaderInformation ReadVersionInformation()
        {
            return new BootloaderInformation(new byte[] { 0x01, 0, 0, 0, 0,0, 0x01});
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
            System.Threading.Thread.Sleep(1);
            _bootState = BootState.WaitingForNextTelegram;
        }   
    }
}
