/*
 * Runs a firmware update as a state machine and publishes its progress for data binding.
 * StartFirmwareUpdate begins at BootStartState and keeps replacing the current state with the one
 * PerformAction returns until a final state is reached, blocking the caller throughout. States
 * receive this object as their progress logger and set Progress, CurrentAction and CurrentState.
 * Every property setter raises PropertyChanged, and setting Progress also recomputes elapsed and
 * remaining time from StartTime.
 */
using System;
using lanleLor.Base;
using lanleLor.Base.ViewModels;
using lanleLor.Communication;
using Extension.Calbevio.Firmware;
using Extension.Calbevio.FirmwareUpdate.States;
using Extension.Calbevio.Model;

namespace Extension.Calbevio.FirmwareUpdate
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

        private readonly IBootLoaderCommunication _bootLoaderCommunication;
        private readonly IFirmwareTelegramGenerator _firmwareTelegramGenerator;

        public FirmwareUpdater(IBootLoaderCommunicationProvider bootLoaderCommunicationProvider, IFirmwareTelegramGenerator firmwareTelegramGenerator)
        {
            // The bootloader communication is fetched once here and reused by every update run.
            _bootLoaderCommunication = bootLoaderCommunicationProvider.GetBootLoaderCommunication();
            _firmwareTelegramGenerator = firmwareTelegramGenerator;
        }

        public IFirmwareUpdaterState FirmwareUpdaterState
        {
            get { return _firmwareUpdaterState; }
            set
            {
                _firmwareUpdaterState = value;
                OnPropertyChanged();
            }
        }

        public double Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                OnPropertyChanged();
                ElapsedTime = DateTime.Now - StartTime;

                if (Progress > 0) //This just prevents overflow exception
                {
                    // Linear extrapolation with Progress as a percentage: total time is elapsed *
                    // 100 / Progress, and elapsed is subtracted from it. E.g. 30 s elapsed at 25
                    // gives 120 s total and 90 s remaining. At 0 the remaining time keeps its
                    // previous value.
                    var ticks = 100 * ElapsedTime.Ticks / Progress - ElapsedTime.Ticks;
                    EstimatedRemainingTime = TimeSpan.FromTicks((long)ticks);
                }
            }
        }

        public string ProgressRendered {
            get { return _progressRendered; }
            set
            {
                _progressRendered = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set only when an update starts; the Progress setter uses it to derive ElapsedTime.
        /// </summary>
        internal DateTime StartTime { get; private set; }

        public TimeSpan ElapsedTime
        {
            get { return _elapsedTime; }
            set
            {
                _elapsedTime = value;
                OnPropertyChanged();
            }
        }

        public TimeSpan EstimatedRemainingTime
        {
            get { return _estimatedRemainingTime; }
            set
            {
                _estimatedRemainingTime = value;
                OnPropertyChanged();
            }
        }

        public string CurrentAction {
            get { return _currentAction; }
            set
            {
                _currentAction = value;
                OnPropertyChanged();
            }
        }

        public string CurrentState
        {
            get { return _currentState; }
            set
            {
                _currentState = value;
                OnPropertyChanged();
            }
        }

        public void StartFirmwareUpdate(Firmware.Firmware firmware, IFirmwareUpdateLogger firmwareUpdateLogger)
        {
            FirmwareUpdaterState = new BootStartState(_bootLoaderCommunication, _firmwareTelegramGenerator, this);
            Progress = 0;
            ProgressRendered = string.Empty;
            StartTime = DateTime.Now;
            do
            {
                try
                {
                    FirmwareUpdaterState = FirmwareUpdaterState.PerformAction(firmware, firmwareUpdateLogger);
                }
                catch (Exception ex)
                {
                    // Any exception from a state ends the run in ErrorState, with the message
                    // shown in CurrentState; the loop then stops because ErrorState is final.
                    FirmwareUpdaterState = new ErrorState(_bootLoaderCommunication, this);
                    CurrentState = "Error: " + ex.Message;
                }
            } while (!FirmwareUpdaterState.IsFinalState);
        }

        /// <summary>
        /// Clears the texts and the current state; Progress and the times keep their last values
        /// until the next start.
        /// </summary>
        public void Reset()
        {
            CurrentState = string.Empty;
            CurrentAction = string.Empty;
            FirmwareUpdaterState = null;
        }
    }
}
