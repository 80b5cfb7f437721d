/*
 * Final state for a completed update: it reports IsFinalState, needs no telegram generator, and
 * PerformAction returns the same instance.
 */
using Extension.Calbevio.Firmware;

namespace Extension.Calbevio.FirmwareUpdate.States
{
    public class BootDoneState : FirmwareUpdaterStateBase
    {
        public BootDoneState(IBootLoaderCommunication bootLoaderCommunication, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger) : base(bootLoaderCommunication, null, firmwareUpdateProgressLogger)
        {
            IsFinalState = true;
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger)
        {
            return this;
        }
    }
}
