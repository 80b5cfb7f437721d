/*
 * Finishes the transfer by showing a waiting message, pausing 8 s for the device, showing the done
 * message and handing over to BootDoneState. It sends nothing on the bus.
 */
using System.Threading;
using lanleLor.Base.Logger;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.Localization;

namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    public class BootEndState : FirmwareUpdaterStateBase
    {
        public BootEndState(IBootLoaderCommunication bootLoaderCommunication,
            IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger) : 
            base(bootLoaderCommunication, null, firmwareUpdateProgressLogger)
        {
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger)
        {
            FirmwareUpdateProgressLogger.CurrentAction = 
                LocalizableStrings.Messages["WaitingForWesa"].ToString();
            Thread.Sleep(8000);
            FirmwareUpdateProgressLogger.CurrentAction =
                LocalizableStrings.Messages["Done"].ToString();
            return new BootDoneState(BootLoaderCommunication, FirmwareUpdateProgressLogger);
        }
    }
}
