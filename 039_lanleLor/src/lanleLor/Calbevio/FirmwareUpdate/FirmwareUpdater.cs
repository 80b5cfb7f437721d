/*
 * Runs a firmware update as a state machine and publishes its progress for data binding.
 * StartFirmwareUpdate creates BootStartState and then repeatedly replaces the current state with
 * whatever PerformAction returns, until a state reports IsFinalState. The states receive this
 * object as their progress logger and write Progress, ProgressRendered, CurrentAction and
 * CurrentState into it. Every setter raises PropertyChanged. Setting Progress also recomputes the
 * elapsed and remaining time from StartTime. Any exception from a state ends the run in
 * ErrorState, with the message stored in CurrentState.
 */
using System;
using lanleLor.Base.ViewModels;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.FirmwareUpdate.States;
using lanleLor.Calbevio.Model;

namespace lanleLor.Calbevio.FirmwareUpdate
{
    public class FirmwareUpdater : NotifyPropertyChanged, IFirmwareUpdater, IFirmwareUpdateProgressLogger
    {
        private double _progress;
        private string _progressRendered;
        private string _currentAction;
        private string _currentState;
        private TimeSpan _elapsedTime;
        private TimeSpan _estimatedRemainingTime;
        private IFirmwareUpdaterState _firmwareUpdaterState;

        /// <summary>
        /// Low-level communication with the bootloader
        /// </summary>
        private readonly IBootLoaderCommunication _bootLoaderCommunication;
        private readonly IFirmwareTelegramGenerator _firmwareTelegramGenerator;

        /// <summary>
        /// The communication is fetched once here, so every update run by this instance uses the
        /// same demo or bus implementation.
        /// </summary>
        public FirmwareUpdater(IBootLoaderCommunicationProvider bootLoaderCommunicationProvider, 
            IFirmwareTelegramGenerator firmwareTelegramGenerator)
        {
            _bootLoaderCommunication = bootLoaderCommunicationProvider.GetBootLoaderCommunication();
            _firmwareTelegramGenerator = firmwareTelegramGenerator;
        }

        public IFirmwareUpdaterState FirmwareUpdaterState
        {
            get
            {
                return _firmwareUpdaterState;
            }
            set
            {
                _firmwareUpdaterState = value;
                OnPropertyChanged(nameof(FirmwareUpdaterState));
            }
        }

        /// <summary>
        /// Each write refreshes ElapsedTime and, for positive progress, EstimatedRemainingTime. At
        /// zero the previous estimate is kept.
        /// </summary>
        public double Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                _progress = value;
                OnPropertyChanged(nameof(Progress));

                ElapsedTime = DateTime.Now - StartTime;
                if (Progress > 0)
                {
                    // ETA = 100 * T(done) / progress - T(done)
                    var etaInTicks = 100 * ElapsedTime.Ticks / Progress - ElapsedTime.Ticks;
                    // Example: 60 s elapsed at 25 % gives 100*60/25 - 60 = 180 s remaining.
                    EstimatedRemainingTime = TimeSpan.FromTicks((long) etaInTicks);
                }
            }
        }

        public string ProgressRendered
        {
            get
            {
                return _progressRendered;
            }
            set
            {
                _progressRendered = value;
                OnPropertyChanged(nameof(ProgressRendered));
            }
        }

        /// <summary>
        /// Set when each update starts and read only by the Progress setter.
        /// </summary>
        internal DateTime StartTime { get; private set; }
        public TimeSpan ElapsedTime
        {
            get
            {
                return _elapsedTime;
            }
            set
            {
                _elapsedTime = value;
                OnPropertyChanged(nameof(ElapsedTime));
            }
        }

        public TimeSpan EstimatedRemainingTime
        {
            get
            {
                return _estimatedRemainingTime;
            }
            set
            {
                _estimatedRemainingTime = value;
                OnPropertyChanged(nameof(EstimatedRemainingTime));
            }
        }

        public string CurrentAction
        {
            get
            {
                return _currentAction;
            }
            set
            {
                _currentAction = value;
                OnPropertyChanged(nameof(CurrentAction));
            }
        }

        public string CurrentState
        {
            get
            {
                return _currentState;
            }
            set
            {
                _currentState = value;
                OnPropertyChanged(nameof(CurrentState));
            }
        }

        /// <summary>
        /// Blocks the calling thread until a final state is reached, because every state performs
        /// its bus calls and sleeps synchronously.
        /// </summary>
        public void StartFirmwareUpdate(Firmware.Firmware firmware, IFirmwareUpdateLogger firmwareUpdateLogger)
        {

            // Set the initial state
            FirmwareUpdaterState = new BootStartState(_bootLoaderCommunication, _firmwareTelegramGenerator, this);
            // Clears the progress shown from any earlier run before the new start time is taken.
            Progress = 0;
            ProgressRendered = String.Empty;

            StartTime = DateTime.Now;

            // Loop until the final state is reached. Because PerformAction can set
            // IsFinalState to true and the actual firmware update state can be reset to null 
            // we need to break the loop directly here and not use synchronization over state 
            // property which is set inside of the PerformAction
            do
            {
                try
                {
                    // A state that returns itself is run again on the next pass. This is how
                    // retries of the same step happen.
                    FirmwareUpdaterState = FirmwareUpdaterState.PerformAction(firmware, firmwareUpdateLogger);
                }
                catch (Exception e)
                {
                    // The loop always ends after this, because ErrorState is final from
                    // construction onward.
                    FirmwareUpdaterState = new ErrorState(_bootLoaderCommunication, this);
                    CurrentState = "Error: " + e.Message;
                }
            } while (!FirmwareUpdaterState.IsFinalState);
        }

        /// <summary>
        /// Leaves FirmwareUpdaterState null, so code that reads it after a reset must allow for
        /// null.
        /// </summary>
        public void Reset()
        {
            CurrentState = string.Empty;
            CurrentAction = string.Empty;
            FirmwareUpdaterState = null;
        }
    }
}
