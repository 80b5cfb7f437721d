/*
 * Asks the device to enter boot mode, waits three seconds and reads its boot state to choose the
 * next step. A confirmed command goes on to BootBaseState, and not-in-boot-mode goes to
 * ErrorState. Every other state, including a write error, returns this same instance, so boot
 * start is sent again on the next call.
 */
using System.Threading;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.Localization;

namespace Extension.Calbevio.FirmwareUpdate.States
{
    public class BootStartState : FirmwareUpdaterStateBase
    {
        /// <summary>
        /// Milliseconds passed to Thread.Sleep between sending boot start and reading the boot
        /// state, so 3000 is three seconds.
        /// </summary>
        private const int TimeForDeviceToEnterBootMode = 3000;

        public BootStartState(IBootLoaderCommunication bootLoaderCommunication, IFirmwareTelegramGenerator firmwareTelegramGenerator, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger)
            : base(bootLoaderCommunication, firmwareTelegramGenerator, firmwareUpdateProgressLogger)
        {
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger)
        {
            BootLoaderCommunication.SendBootStart();
            FirmwareUpdateProgressLogger.CurrentAction = LocalizableStrings.Messages["SendingBootStart"].ToString();
            logger.Log(string.Format("Sent boot start"));
            Thread.Sleep(TimeForDeviceToEnterBootMode);

            BootState bootState = BootLoaderCommunication.GetBootState();
            logger.Log(string.Format("Boot state: {0}", bootState));

            if (bootState == BootState.WaitingForNextTelegram)
                return new BootBaseState(BootLoaderCommunication, FirmwareTelegramGenerator, FirmwareUpdateProgressLogger);

             if (bootState == BootState.RepeatLastTelegram || bootState == BootState.ErrorWhileWritingRestartBootMode)
                return this;

            if (bootState == BootState.NotInBootMode)
            {
                return new ErrorState(BootLoaderCommunication, FirmwareUpdateProgressLogger);
            }

            return this;
        }
    }
}
