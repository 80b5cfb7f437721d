/*
 * Terminal failure state, reached from any step or from an exception in the updater loop. It is
 * final from construction, so the loop ends right after it is assigned.
 */
using lanleLor.Calbevio.Firmware;

namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    public class ErrorState : FirmwareUpdaterStateBase
    {
        public ErrorState(IBootLoaderCommunication bootLoaderCommunication,
            IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger) :
            base(bootLoaderCommunication, null, firmwareUpdateProgressLogger)
        {
            IsFinalState = true;
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware,
            IFirmwareUpdateLogger logger)
        {
            // Kept idempotent, so calling it again leaves the machine in ErrorState.
            return this;
        }
    }
}
