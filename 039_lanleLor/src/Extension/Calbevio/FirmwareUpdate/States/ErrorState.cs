/*
 * Final state FirmwareUpdater switches to when a state throws; PerformAction returns itself, so
 * the update loop stops at its next check.
 */
using Extension.Calbevio.Firmware;

namespace Extension.Calbevio.FirmwareUpdate.States
{
    public class ErrorState : FirmwareUpdaterStateBase
    {
        public ErrorState(IBootLoaderCommunication bootLoaderCommunication, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger) : base(bootLoaderCommunication,  null, firmwareUpdateProgressLogger)
        {
            IsFinalState = true;
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger)
        {
            return this;
        }
    }
}
