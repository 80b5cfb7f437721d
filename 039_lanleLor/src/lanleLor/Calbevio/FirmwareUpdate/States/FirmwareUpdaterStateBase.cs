/*
 * Holds the collaborators every state shares and the flag that tells the updater loop to stop. The
 * properties are set only in the constructor. Terminal states pass null for the telegram
 * generator, so only BootStartState, BootBaseState and BootDataState may use it. IsFinalState
 * defaults to false and only final subclasses set it, in their constructors.
 */
using lanleLor.Calbevio.Firmware;

namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    /// <summary>
    /// Base class for firmware updater states
    /// </summary>
    public abstract class FirmwareUpdaterStateBase : IFirmwareUpdaterState
    {
        protected IBootLoaderCommunication BootLoaderCommunication { get; private set; }
        protected IFirmwareTelegramGenerator FirmwareTelegramGenerator { get; private set; }

        protected IFirmwareUpdateProgressLogger FirmwareUpdateProgressLogger { get; private set; }

        /// <summary>
        /// Read by the updater loop after every transition.
        /// </summary>
        public bool IsFinalState { get; protected set; }

        protected FirmwareUpdaterStateBase(IBootLoaderCommunication bootLoaderCommunication, 
            IFirmwareTelegramGenerator firmwareTelegramGenerator,
            IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger)
        {
            BootLoaderCommunication = bootLoaderCommunication;
            FirmwareTelegramGenerator = firmwareTelegramGenerator;
            FirmwareUpdateProgressLogger = firmwareUpdateProgressLogger;
        }

        public abstract IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger);
    }
}
