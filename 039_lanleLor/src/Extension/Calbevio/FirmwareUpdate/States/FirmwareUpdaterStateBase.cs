/*
 * Common base for update states. It holds the device communication, telegram generator and
 * progress logger passed in at construction, and leaves PerformAction to each state. IsFinalState
 * starts false, and final states set it in their constructor.
 */
using Extension.Calbevio.Firmware;

namespace Extension.Calbevio.FirmwareUpdate.States
{
    public abstract class FirmwareUpdaterStateBase : IFirmwareUpdaterState
    {
        protected IBootLoaderCommunication BootLoaderCommunication { get; private set; }
        protected IFirmwareTelegramGenerator FirmwareTelegramGenerator { get; private set; }
        protected IFirmwareUpdateProgressLogger FirmwareUpdateProgressLogger { get; private set; }

        public bool IsFinalState { get; protected set; }

        protected FirmwareUpdaterStateBase(IBootLoaderCommunication bootLoaderCommunication,
            IFirmwareTelegramGenerator firmwareTelegramGenerator,
            IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger)
        {
            BootLoaderCommunication = bootLoaderCommunication;
            // Null for the final states, which send no telegrams.
            FirmwareTelegramGenerator = firmwareTelegramGenerator;
            FirmwareUpdateProgressLogger = firmwareUpdateProgressLogger;
        }
        
        public abstract IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger);
    }
}
