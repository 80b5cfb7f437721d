/*
 * Waits after all data is sent. It shows a waiting message, blocks the calling thread for eight
 * seconds, then reports done and hands over to BootDoneState. No telegram generator is needed
 * here, so the base class receives null for it.
 */
using System.Threading;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.Localization;

namespace Extension.Calbevio.FirmwareUpdate.States
{
    public class BootEndState : FirmwareUpdaterStateBase
    {
        public BootEndState(IBootLoaderCommunication bootLoaderCommunication, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger)
            : base(bootLoaderCommunication, null, firmwareUpdateProgressLogger)
        {
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger)
        {
            FirmwareUpdateProgressLogger.CurrentAction = LocalizableStrings.Messages["WaitingForWesa"].ToString();
            Thread.Sleep(8 * 1000);
            FirmwareUpdateProgressLogger.CurrentAction = LocalizableStrings.Messages["Done"].ToString();
            return new BootDoneState(BootLoaderCommunication, FirmwareUpdateProgressLogger);
        }
    }
}
