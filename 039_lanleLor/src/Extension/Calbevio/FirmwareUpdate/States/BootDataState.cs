/*
 * Sends the firmware's data telegrams one per call and keeps its place between calls, so the same
 * instance must be called again whenever it returns itself. The first call builds a queue from the
 * generated telegrams. Each call then sends the current telegram, updates the progress display and
 * reads the boot state. From that state it decides whether to resend, advance, stop with
 * ErrorState or finish with BootEndState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Extension.Calbevio.Exceptions;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.Localization;

namespace Extension.Calbevio.FirmwareUpdate.States
{
    public class BootDataState : FirmwareUpdaterStateBase
    {
        private Queue<Telegram> _telegrams;
        /// <summary>
        /// Kept across calls, so a repeat request sends this same telegram again instead of taking
        /// the next one from the queue.
        /// </summary>
        private Telegram _currentTelegram;
        private int _totalNumberOfTelegrams;
        private int _numberOfSentTelegrams;

        public BootDataState(IBootLoaderCommunication bootLoaderCommunication, IFirmwareTelegramGenerator firmwareTelegramGenerator, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger)
            : base(bootLoaderCommunication, firmwareTelegramGenerator, firmwareUpdateProgressLogger)
        {
        }

        public override IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger)
        {
            if (_telegrams == null)
            {
                // The generator's first telegram is left out. Only the rest are queued and counted
                // toward progress.
                IEnumerable<Telegram> telegrams = FirmwareTelegramGenerator.GenerateTelegrams(firmware).Skip(1);
                _telegrams = new Queue<Telegram>(telegrams);
                _totalNumberOfTelegrams = _telegrams.Count;
            }

            if(_currentTelegram == null)
            {
                _currentTelegram = _telegrams.Dequeue();
            }

            FirmwareUpdateProgressLogger.CurrentAction = LocalizableStrings.Messages["SendingData"].ToString();
            BootLoaderCommunication.SendTelegram(_currentTelegram);

            ReportProgress();

            // A telegram whose data is exactly two zero bytes gets an eight-second pause before
            // the reply is read.
            if (_currentTelegram.Data.SequenceEqual(new byte[2]))
                Thread.Sleep(8 * 1000);

            BootState bootState = BootLoaderCommunication.GetBootState();
            FirmwareUpdateProgressLogger.CurrentState = string.Format("BootState: {0}", bootState);

            if (bootState == BootState.RepeatLastTelegram)
                return this;

            if (bootState == BootState.ErrorWhileWritingRestartBootMode)
            {
                logger.Log(string.Format("WZ/S: Error: boot state: {0}", bootState));
                return new ErrorState(BootLoaderCommunication, FirmwareUpdateProgressLogger);
            }

            // The last line confirmed: progress is set to 100%.
            if (bootState == BootState.WaitingForNextTelegram && _telegrams.Count == 0)
            {
                _numberOfSentTelegrams = _totalNumberOfTelegrams;
                ReportProgress();
                return new BootEndState(BootLoaderCommunication, FirmwareUpdateProgressLogger);
            }

            if (bootState == BootState.WaitingForNextTelegram)
            {
                _numberOfSentTelegrams++;
                _currentTelegram = _telegrams.Dequeue();
                return this;
            }

            string message = string.Format("WZ/S: Unknown device state ({0})", bootState);
            logger.Log(message);
            throw new CalbevioException(message);
        }

        private void ReportProgress()
        {
            // Counts only acknowledged telegrams, so the value shown right after a send does not
            // include that telegram yet. For example, 25 of 200 gives 12.50%.
            FirmwareUpdateProgressLogger.Progress = ((double)_numberOfSentTelegrams / _totalNumberOfTelegrams) * 100;
            FirmwareUpdateProgressLogger.ProgressRendered = string.Format("{0}% ({1}/{2} lines sent)", FirmwareUpdateProgressLogger.Progress.ToString("F2"), _numberOfSentTelegrams, _totalNumberOfTelegrams);
        }
    }
}
