/*
 * Streams the remaining firmware telegrams one per PerformAction call and keeps its queue and
 * counters between calls by returning itself. The telegram list is generated on the first call and
 * its first entry is skipped, since BootBaseState already sent the base. After each send the boot
 * state decides the next step: resend, fail, finish once the last one is confirmed, or move to the next
 * telegram. Progress is reported after every send and once more at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using lanleLor.Calbevio.Exceptions;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.Localization;

namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    public class BootDataState : FirmwareUpdaterStateBase
    {
        /// <summary>
        /// Null until the first PerformAction call, and this null check is how the lazy setup is
        /// detected.
        /// </summary>
        private Queue<Telegram> _telegrams;
        /// <summary>
        /// Stays the same on RepeatLastTelegram, so the same line is sent again.
        /// </summary>
        private Telegram _currentTelegram;
        private int _totalNumberOfTelegrams;
        /// <summary>
        /// Counts only the lines the device has confirmed with WaitingForNextTelegram.
        /// </summary>
        private int _numberOfSentTelegrams;

        public BootDataState(IBootLoaderCommunication bootLoaderCommunication,
            IFirmwareTelegramGenerator firmwareTelegramGenerator,
            IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger) : 
            base(bootLoaderCommunication, firmwareTelegramGenerator, firmwareUpdateProgressLogger)
        {
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, 
            IFirmwareUpdateLogger logger)
        {
            if (_telegrams == null)
            {
                // If the generator yields one telegram or none, the Dequeue below throws
                // InvalidOperationException and the run ends in ErrorState.
                var telegrams = FirmwareTelegramGenerator.GenerateTelegrams(firmware).Skip(1);
                _telegrams = new Queue<Telegram>(telegrams);
                _totalNumberOfTelegrams  = _telegrams.Count;
            }

            if (_currentTelegram == null)
            {
                _currentTelegram = _telegrams.Dequeue();
            }

            FirmwareUpdateProgressLogger.CurrentAction =
                LocalizableStrings.Messages["SendingData"].ToString();
            BootLoaderCommunication.SendTelegram(_currentTelegram);
            // Reported before the state check, so the count shown does not yet include this line.
            // Example: 50 confirmed of 200 shows 25.00% (50/200 lines sent).
            ReportProgress();

            // Zero line takes device a while, wait to avoid repetition of the line
            if (_currentTelegram.Data.SequenceEqual(new byte[2]))
            {
                System.Threading.Thread.Sleep(8000);
            }

            // Check the state
            BootState currentState = BootLoaderCommunication.GetBootState();
            FirmwareUpdateProgressLogger.CurrentState =
                $"BootState: {currentState}";

            // Check state
            if (currentState == BootState.RepeatLastTelegram)
            {
                // Send current telegram again
                return this;
            }
            else if (currentState == BootState.ErrorWhileWritingRestartBootMode)
            {
                // Ends in error
                logger.Log($"WZ/S: Error: boot state: {currentState}");
                return new ErrorState(BootLoaderCommunication, FirmwareUpdateProgressLogger);
            }
            else if (currentState == BootState.WaitingForNextTelegram && _telegrams.Count == 0)
            {
                // Forces 100 % at the end, because the last line is not counted in the
                // WaitingForNextTelegram branch.
                _numberOfSentTelegrams = _totalNumberOfTelegrams;
                ReportProgress();
                return new BootEndState(BootLoaderCommunication, FirmwareUpdateProgressLogger);
            }
            else if (currentState == BootState.WaitingForNextTelegram)
            {
                _numberOfSentTelegrams++;

                // Send next telegram
                _currentTelegram = _telegrams.Dequeue();
                return this;
            }
            else
            {
                // Unknown state - throw exception
                var message = $"WZ/S: Unknown device state ({currentState})";
                logger.Log(message);
                throw new CalbevioException(message);
            }
        }

        /// <summary>
        /// Called only after the queue has been filled, and the total is at least 1 by then because
        /// a Dequeue has already succeeded.
        /// </summary>
        private void ReportProgress()
        {
            FirmwareUpdateProgressLogger.Progress = ((double) _numberOfSentTelegrams) / _totalNumberOfTelegrams * 100;
            FirmwareUpdateProgressLogger.ProgressRendered =  $"{FirmwareUpdateProgressLogger.Progress.ToString("F2")}% ({_numberOfSentTelegrams}/{_totalNumberOfTelegrams} lines sent)";
        }
    }
}
