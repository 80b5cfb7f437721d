/*
 * Marks a successful update. It is final from construction, so the updater loop stops as soon as
 * this state is assigned.
 */
namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    public class BootDoneState : FirmwareUpdaterStateBase
    {
        public BootDoneState(IBootLoaderCommunication bootLoaderCommunication, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger) :
            base(bootLoaderCommunication, null, firmwareUpdateProgressLogger)
        {
            IsFinalState = true;
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger)
        {
            // Never reached from the loop, because the state is final. It returns itself to keep
            // the state stable.
            return this;
        }
    }
}
