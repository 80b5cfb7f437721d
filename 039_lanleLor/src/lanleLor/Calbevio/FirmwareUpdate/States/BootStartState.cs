/*
 * Puts the device into boot mode and checks that it accepted. It sends boot start, waits 3 s and
 * reads the boot state. WaitingForNextTelegram leads to BootBaseState, and NotInBootMode ends in
 * ErrorState. RepeatLastTelegram, ErrorWhileWritingRestartBootMode and unknown codes return this
 * state, so the device is restarted and boot start is sent again on the next loop pass. A
 * sensor-wait timeout from GetBootState throws and ends the run in ErrorState.
 */
using System.Threading;
using lanleLor.Base.Logger;
using lanleLor.Calbevio.Exceptions;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.Localization;

namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    /// <summary>
    /// First state of the firmware update
    /// </summary>
    public class BootStartState : FirmwareUpdaterStateBase
    {
        /// <summary>
        /// Time until a device is in a boot mode (ms)
        /// </summary>
        private const int TimeForDeviceToEnterBootMode = 3000;

        public BootStartState(IBootLoaderCommunication bootLoaderCommunication, 
            IFirmwareTelegramGenerator firmwareTelegramGenerator, 
            IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger) : 
            base(bootLoaderCommunication, firmwareTelegramGenerator, firmwareUpdateProgressLogger)
        { }
        
        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger)
        {
            BootLoaderCommunication.SendBootStart();

            // Set after SendBootStart returns, so the message appears only once the restart and
            // the write have finished.
            FirmwareUpdateProgressLogger.CurrentAction = 
                LocalizableStrings.Messages["SendingBootStart"].ToString();

            logger.Log($"Sent boot start");

            // Wait for the device to enter the boot mode
            Thread.Sleep(TimeForDeviceToEnterBootMode);

            // Check device state
            var state = BootLoaderCommunication.GetBootState();

            logger.Log($"Boot state: {state}");

            // Handle the state
            if (state == BootState.WaitingForNextTelegram)
            {
                return new BootBaseState(BootLoaderCommunication, FirmwareTelegramGenerator, FirmwareUpdateProgressLogger);
            }
            else if (state == BootState.RepeatLastTelegram || state == BootState.ErrorWhileWritingRestartBootMode)
            {
                return this;
            }
            else if (state == BootState.NotInBootMode)
            {
                return new ErrorState(BootLoaderCommunication, FirmwareUpdateProgressLogger);
            }
            else
            {
                // Unknown codes are retried here, while BootBaseState throws for them.
                return this;
            }
        }
    }
}
