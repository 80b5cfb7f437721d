/*
 * Drives one device's firmware update within a batch and exposes its state to WPF bindings through
 * property-change notifications. Start hands the device and firmware to the XML-RPC updater on a
 * background task and starts a two-second timer whose ticks turn elapsed time into an estimated
 * percentage. The updater's events then overwrite the step text, step durations, state, messages
 * and log details. Both finish events, and any step event that leaves a non-Running state, end in
 * FirmwareUpdateHasStopped. Timer ticks arrive on pool threads independently of the updater's
 * events, so the Progress and FirmwareUpdaterState changes that must not race share one lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using lanleLor.Base;
using lanleLor.Base.Localization;
using lanleLor.Base.Logger;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Utils;
using Timer = System.Timers.Timer;

namespace lanleLor.Ip.Firmware.IPX
{
    public class BatchFirmwareUpdateItem : NotifyPropertyChanged
    {
        private readonly IXmlRpcFirmwareUpdater _firmwareUpdater;
        private IEnumerable<MessageWithLevel> _firmwareUpdaterMessages;
        private FirmwareUpdaterState _firmwareUpdaterState;
        private IFirmware _firmwareUsedForUpdate;
        private int _progress;
        /// <summary>
        /// Guards FirmwareUpdaterState and Progress as a pair between timer ticks and finish
        /// handling, so a late tick cannot replace the 100 set on success with an estimate.
        /// </summary>
        private readonly object _firmwareUpdateStateLock = new object();
        private string _currentAction;
        private string _stateDetails;
        private string _currentStepDuration;
        private string _currentStepMaximumDuration;
        private Visibility _firmwareUpdaterMessagesVisibility = Visibility.Collapsed;
        private Visibility _timeInformationVisibility = Visibility.Collapsed;
        private string _informationWithNewIpAddress;
        /// <summary>
        /// Set only by Stop; once true, every later step event reports Cancelled whatever the
        /// updater's own result is.
        /// </summary>
        private bool _isCancelled;
        private bool _ipAddressOfUpdatedDeviceHasBeenUpdated;
        private bool _ipAddressOfUpdatedDeviceMayBeOutOfDate;
        private bool _showDetails;
        private Status _deviceAccessible = Status.Connected;
        private Status _xmlRpcIsAvailable = Status.Connected;
        /// <summary>
        /// Set on the background task in Start just before the timer starts; every tick measures
        /// elapsed time from it.
        /// </summary>
        private DateTime _updateStartTime;
        /// <summary>
        /// Created in Start; stopped and disposed by Stop, by a finish with success, Error or
        /// Timeout, and by a failed step.
        /// </summary>
        private Timer _timer;
        /// <summary>
        /// Raised by every path that ends the update, both finish events and any step event leaving
        /// a non-Running state, with no guard against repeats, so subscribers should not assume a
        /// single call.
        /// </summary>
        public event EventHandler FirmwareUpdateHasStopped;

        /// <summary>
        /// Set when the updater reports that the device's IP may have changed, and cleared once the
        /// device reports its new address.
        /// </summary>
        public bool IpAddressOfUpdatedDeviceMayBeOutOfDate
        {
            private set
            {
                _ipAddressOfUpdatedDeviceMayBeOutOfDate = value;
                OnPropertyChanged(nameof(IpAddressOfUpdatedDeviceMayBeOutOfDate));
            }
            get => _ipAddressOfUpdatedDeviceMayBeOutOfDate;
        }

        public bool IpAddressOfUpdatedDeviceHasBeenUpdated
        {
            private set
            {
                _ipAddressOfUpdatedDeviceHasBeenUpdated = value;
                OnPropertyChanged(nameof(IpAddressOfUpdatedDeviceHasBeenUpdated));
            }
            get => _ipAddressOfUpdatedDeviceHasBeenUpdated;
        }

        /// <summary>
        /// Toggling details also drives the time panel, but the TimeInformationVisibility getter
        /// still hides that panel until the updater state leaves its default value.
        /// </summary>
        public bool ShowDetails
        {
            set
            {
                _showDetails = value;
                TimeInformationVisibility = value ? Visibility.Visible : Visibility.Collapsed;
                OnPropertyChanged(nameof(ShowDetails));
                OnPropertyChanged(nameof(TimeInformationVisibility));
            }
            get => _showDetails;
        }

        public IUpdateableDevice Device { get; }

        public Visibility TimeInformationVisibility
        {
            // Collapsed while FirmwareUpdaterState still holds its default, that is, before any
            // step event or finish has assigned a state; handlers re-notify this property whenever
            // the state may have moved.
            get { return FirmwareUpdaterState == default(FirmwareUpdaterState) ? Visibility.Collapsed : _timeInformationVisibility; }
            private set
            {
                _timeInformationVisibility = value;
                OnPropertyChanged(nameof(TimeInformationVisibility));
            }
        }

        public Status DeviceAccessible
        {
            get { return _deviceAccessible; }
            private set
            {
                _deviceAccessible = value;
                OnPropertyChanged(nameof(DeviceAccessible));
            }
        }

        public Status XmlRpcIsAvailable
        {
            get { return _xmlRpcIsAvailable; }
            private set
            {
                _xmlRpcIsAvailable = value;
                OnPropertyChanged(nameof(XmlRpcIsAvailable));
            }
        }

        public string InformationWithNewIpAddress
        {
            protected internal set
            {
                _informationWithNewIpAddress = value;
                OnPropertyChanged(nameof(InformationWithNewIpAddress));
            }
            get => _informationWithNewIpAddress;
        }

        public int Progress
        {
            set
            {
                _progress = value;
                OnPropertyChanged(nameof(Progress));
            }
            get { return _progress; }
        }

        public string CurrentAction
        {
            set
            {
                _currentAction = value;
                OnPropertyChanged(nameof(CurrentAction));
            }
            get { return _currentAction; }
        }

        public string CurrentStepDuration
        {
            get { return _currentStepDuration; }
            private set
            {
                _currentStepDuration = value;
                OnPropertyChanged(nameof(CurrentStepDuration));
            }
        }

        public string CurrentStepMaximumDuration
        {
            get { return _currentStepMaximumDuration; }
            private set
            {
                _currentStepMaximumDuration = value;
                OnPropertyChanged(nameof(CurrentStepMaximumDuration));
            }
        }

        public string Details
        {
            set
            {
                _stateDetails = value;
                OnPropertyChanged(nameof(Details));
            }
            get { return _stateDetails; }
        }

        public FirmwareUpdaterState FirmwareUpdaterState
        {
            set
            {
                _firmwareUpdaterState = value;
                OnPropertyChanged(nameof(FirmwareUpdaterState));
            }
            get { return _firmwareUpdaterState; }
        }

        public IEnumerable<MessageWithLevel> FirmwareUpdaterMessages
        {
            set
            {
                _firmwareUpdaterMessages = value;
                OnPropertyChanged(nameof(FirmwareUpdaterMessages));
            }
            get { return _firmwareUpdaterMessages; }
        }

        public Visibility FirmwareUpdaterMessagesVisibility
        {
            set
            {
                _firmwareUpdaterMessagesVisibility = value;
                OnPropertyChanged(nameof(FirmwareUpdaterMessagesVisibility));
            }
            get { return _firmwareUpdaterMessagesVisibility; }
        }

        /// <summary>
        /// Subscribes once to every updater and device event, and nothing here unsubscribes, so the
        /// updater and the device keep this item reachable for as long as they live.
        /// </summary>
        public BatchFirmwareUpdateItem(IXmlRpcFirmwareUpdater firmwareUpdater, IUpdateableDevice device)
        {
            _firmwareUpdater = firmwareUpdater;
            _firmwareUpdater.FirmwareUpdaterMessages.CollectionChanged += (sender, args) => UpdateUpdaterMessages();
            Device = device;
            Device.IpAddressHasChanged += DeviceIpAddressHasChanged;
            firmwareUpdater.UpdateIpCpuFinishedEvent +=
                FirmwareUpdaterUpdateIpCpuFinishedEvent;
            firmwareUpdater.FirmwareUpdaterHasFinishedEvent +=
                FirmwareUpdaterFirmwareUpdaterHasFinishedEvent;
            firmwareUpdater.FirmwareUpdaterEvent +=
                FirmwareUpdaterFirmwareUpdaterEvent;
            firmwareUpdater.SetUpdateProgressEvent +=
                FirmwareUpdaterOnSetUpdateProgressEvent;
            // Replaces Details with the latest update log prefixed by its reception time; Start
            // clears it for a new run.
            firmwareUpdater.UpdateLogReadEvent +=
                (sender, args) => Details = "Reception time: " + args.UpdateLog.ReceptionTimestamp + "\n" + args.UpdateLog.ToString();
            // Maps the availability flag onto the two statuses shown: available becomes Connected
            // and unavailable becomes Error.
            firmwareUpdater.XmlRpcInterfaceAvailabilityChanged += (sender, isAvailable) => XmlRpcIsAvailable = isAvailable ? Status.Connected : Status.Error;
            firmwareUpdater.IPAddressOfUpdatedDeviceMayBeOutOfDateEvent += FirmwareUpdaterIPAddressOfUpdatedDeviceMayBeOutOfDateEvent;
        }

        private void FirmwareUpdaterIPAddressOfUpdatedDeviceMayBeOutOfDateEvent(object sender, EventArgs e)
        {
            IpAddressOfUpdatedDeviceMayBeOutOfDate = true;
        }

        /// <summary>
        /// Logs the change, shows it as the text IP old -&gt; new, and clears the
        /// may-be-out-of-date flag because the new address is now known.
        /// </summary>
        private void DeviceIpAddressHasChanged(object sender, IPChangedEventArgs e)
        {
            Logger.GetLogger().LogInfo(string.Format("IP Address has changed from {0} to {1}", e.Old, e.New));
            InformationWithNewIpAddress = string.Format("IP {0} -> {1}", e.Old, e.New);
            IpAddressOfUpdatedDeviceHasBeenUpdated = true;
            IpAddressOfUpdatedDeviceMayBeOutOfDate = false;
        }

        /// <summary>
        /// Returns at once, because StartUpdate runs on a new task; the start time and timer are
        /// set first on that task, so the first tick, two seconds later, measures from the start of
        /// the update.
        /// </summary>
        public void Start(IFirmware firmware)
        {
            Details = string.Empty;
            _firmwareUsedForUpdate = firmware;
            var startFirmwareUpdaterTask = new Task(() =>
            {
                _updateStartTime = DateTime.Now;
                _timer = new Timer(2000);
                _timer.Elapsed += TimerElapsed;
                _timer.Start();
                _firmwareUpdater.StartUpdate(Device, firmware);
            });

            startFirmwareUpdaterTask.Start();
        }

        /// <summary>
        /// Estimates progress as elapsed seconds over Device.EstimatedUpdateTime: with an estimate
        /// of 600 and a tick 150 seconds after the start, 100 * 150 / 600 gives 25. The step
        /// duration is refreshed on every tick, even after the estimate passes 100.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            var totalUpdateSeconds = e.SignalTime.Subtract(_updateStartTime).TotalSeconds;
            var expectedPercent = (int)(100 * totalUpdateSeconds / Device.EstimatedUpdateTime);
            CurrentStepDuration = _firmwareUpdater.CurrentStepDuration.ToString(@"hh\:mm\:ss");
            // Once the estimate reaches 100, the bar stays at its last estimate, so it shows 100
            // only when a finish reports success.
            if (expectedPercent >= 100)
            {
                return;
            }

            lock (_firmwareUpdateStateLock)
            {
                // Checked inside the lock so that a tick racing HandleFinishedUpdate cannot pull
                // Progress back below the 100 set on success.
                if (FirmwareUpdaterState != FirmwareUpdaterState.CompletedWithSuccess)
                {
                    Progress = expectedPercent;
                }
            }
        }

        /// <summary>
        /// Sets the cancel flag before asking the updater to cancel, so any step event that arrives
        /// afterwards reports Cancelled rather than the updater's state.
        /// </summary>
        public void Stop()
        {
            _isCancelled = true;
            _firmwareUpdater.CancelUpdate();
            _timer.Stop();
            _timer.Dispose();
        }

        /// <summary>
        /// Re-reads the updater's whole message collection on every change and shows the list only
        /// while it holds at least one message.
        /// </summary>
        private void UpdateUpdaterMessages()
        {
            FirmwareUpdaterMessages = _firmwareUpdater.FirmwareUpdaterMessages;
            FirmwareUpdaterMessagesVisibility = FirmwareUpdaterMessages.Any()
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        /// <summary>
        /// The overall finish and the IP CPU finish lead to the same handling, so which of the two
        /// arrives makes no difference here.
        /// </summary>
        private void FirmwareUpdaterFirmwareUpdaterHasFinishedEvent(
            object sender, UpdateEventArgs e)
        {
            HandleFinishedUpdate();
        }

        private void FirmwareUpdaterUpdateIpCpuFinishedEvent(
            object sender, UpdateEventArgs e)
        {
            HandleFinishedUpdate();
        }

        /// <summary>
        /// Copies the updater's final state under the lock: success pins Progress at 100, and
        /// success, Error and Timeout stop and dispose the timer. For every state, the time panel is then
        /// hidden and FirmwareUpdateHasStopped is raised outside the lock.
        /// </summary>
        private void HandleFinishedUpdate()
        {
            lock (_firmwareUpdateStateLock)
            {
                FirmwareUpdaterState = _firmwareUpdater.FirmwareUpdaterState;
                if (FirmwareUpdaterState == FirmwareUpdaterState.CompletedWithSuccess)
                {
                    Progress = 100;
                    _timer.Stop();
                    _timer.Dispose();
                }
                else if (FirmwareUpdaterState == FirmwareUpdaterState.Error || FirmwareUpdaterState == FirmwareUpdaterState.Timeout)
                {
                    _timer.Stop();
                    _timer.Dispose();
                }
            }

            TimeInformationVisibility = Visibility.Collapsed;
            OnFirmwareUpdateStop();
        }

        /// <summary>
        /// Shows the updater's progress message and the running step's duration as hh:mm:ss; for
        /// example, 75 seconds becomes 00:01:15.
        /// </summary>
        private void FirmwareUpdaterOnSetUpdateProgressEvent(object sender, UpdateProgressEventArgs updateProgressEventArgs)
        {
            CurrentAction = updateProgressEventArgs.Message;
            CurrentStepDuration = updateProgressEventArgs.CurrentStepDuration.ToString(@"hh\:mm\:ss");
        }

        /// <summary>
        /// For each step report, re-notifies the state-dependent time panel, shows the step's
        /// maximum duration and message, and chooses the new state from the cancel flag, the step
        /// result and the updater.
        /// </summary>
        private void FirmwareUpdaterFirmwareUpdaterEvent(
            object sender, FirmwareUpdateEventArgs e)
        {
            OnPropertyChanged(nameof(TimeInformationVisibility));
            CurrentStepMaximumDuration = _firmwareUpdater.CurrentStepMaximumDuration.ToString(@"hh\:mm\:ss");
            CurrentAction = e.Message ?? String.Empty;

            if (_isCancelled)
            {
                FirmwareUpdaterState = FirmwareUpdaterState.Cancelled;
                TimeInformationVisibility = Visibility.Collapsed;
            }
            else
            {
                if (e.Result == FirmwareUpdateActionResult.Failed)
                {
                    //if current State a CheckdingfwA.. and device already running with right version, change state to completed 
                    FirmwareUpdaterState = FirmwareUpdaterState.Error;
                    if (FirmwareUpdateStep.CheckingFwuArchive.NextState(Device.DeviceType) == e.FirmwareUpdateStep && Device.EcuFwVersion == _firmwareUsedForUpdate.EcuVersion &&
                        Device.IpCpuFwVersion == _firmwareUsedForUpdate.RuntimeVersion)
                    {
                        lock (_firmwareUpdateStateLock)
                        {
                            FirmwareUpdaterState = FirmwareUpdaterState.CompletedWithSuccess;
                            CurrentAction = LocalizableStrings.Instance["FirmwareAlreadyInstalledOnDevice"].ToString();
                            Progress = 100;
                        }
                    }

                    // Every failure, including one turned into success just above, stops the timer
                    // and hides the time panel.
                    _timer.Stop();
                    _timer.Dispose();
                    TimeInformationVisibility = Visibility.Collapsed;
                }
                else
                {
                    // Without a failure, the updater's own state is taken as it is, and it may
                    // still be Running.
                    FirmwareUpdaterState = _firmwareUpdater.FirmwareUpdaterState;
                }
            }

            // Every state except Running, including Cancelled, Error and success, ends the item
            // and notifies listeners.
            if (FirmwareUpdaterState != FirmwareUpdaterState.Running)
            {
                OnFirmwareUpdateStop();
            }
        }

        protected void OnFirmwareUpdateStop()
        {
            FirmwareUpdateHasStopped?.Invoke(this, EventArgs.Empty);
        }
    }
}
