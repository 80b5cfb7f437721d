/*
 * Drives one lighting group on a gateway from the panel. The view model turns bound commands into
 * group on/off and blink requests, sent through a helper fetched by gateway address. It reports
 * their progress as pending and blinking states, which the UI reads through State. Each command
 * marks the group and its connected devices as pending before the await and clears that on the
 * final progress report. On a DaliException it clears it again and shows an error dialog. A
 * successful blink start also arms a one-minute timer whose expiry resets only the local blinking
 * state.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.UI.Dali.Controls;
using JaldeMex.Omega.UI.Dali.Cyteza;
using JaldeMex.Omega.UI.Dali.Resources;
using Welsaria.Omega.Core.Model;
using System.ComponentModel;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.Timers;

namespace JaldeMex.Omega.UI.Dali.Controls
{
    /// <summary>
    /// Interaction logic for DaliGroupView.xaml
    /// </summary>
    public partial class DaliGroupView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DaliGroupView()
        {
            InitializeComponent();
        }
    }

    public class DaliGroupViewModel : NotifyPropertyChangedBase
    {
        #region Properties

        /// <summary>
        /// Passed as the first argument to every SetLightGroupAsync and SetLightGroupBlinkingAsync
        /// call; set once in the constructor.
        /// </summary>
        private byte objectIndex;

        private ICommand turnOnCommand;
        /// <summary>
        /// Each command is created on its first get and cached, so bindings always receive the same
        /// instance with its execute and can-execute pair.
        /// </summary>
        public ICommand TurnOnCommand
        {
            get
            {
                return turnOnCommand ?? (turnOnCommand = new DelegateCommand(TurnOnCommandExecuted, TurnOnCommandCanExecute));
            }
        }

        private ICommand turnOffCommand;
        public ICommand TurnOffCommand
        {
            get
            {
                return turnOffCommand ?? (turnOffCommand = new DelegateCommand(TurnOffCommandExecuted, TurnOffCommandCanExecute));
            }
        }

        private ICommand startBlinkingCommand;
        public ICommand StartBlinkingCommand
        {
            get
            {
                return startBlinkingCommand ?? (startBlinkingCommand = new DelegateCommand(StartBlinkingCommandExecuted, StartBlinkingCommandCanExecute));
            }
        }

        private ICommand stopBlinkingCommand;
        public ICommand StopBlinkingCommand
        {
            get
            {
                return stopBlinkingCommand ?? (stopBlinkingCommand = new DelegateCommand(StopBlinkingCommandExecuted, StopBlinkingCommandCanExecute));
            }
        }

        /// <summary>
        /// Resolved in the constructor; a helper is fetched from it by gateway address on every
        /// command rather than kept.
        /// </summary>
        private IDaliCytezaHelperManager daliCytezaHelperManager;

        private IProductImageHelper productImageHelper;

        private IDialogService dialogService;

        /// <summary>
        /// Devices of this group; its CollectionChanged event re-raises GroupVisibility, and every
        /// command updates these entries alongside the group.
        /// </summary>
        private readonly ObservableCollection<DaliDeviceViewModel> devicesConnected;

        private readonly DaliGatewayViewModel gateway;

        /// <summary>
        /// Armed by StartBlinking and nulled by StopBlinking, so a non-null value means a blink
        /// timeout is running.
        /// </summary>
        private Timer blinkingTimer;

        /// <summary>
        /// Serialises StartBlinking and StopBlinking, because the timer's Elapsed event calls
        /// StopBlinking on a thread-pool thread while the commands run on the caller's thread.
        /// </summary>
        private readonly object blinkingTimerLocker = new object();

        private DaliDeviceBlinkingState blinkingState;
        public DaliDeviceBlinkingState BlinkingState
        {
            get
            {
                return blinkingState;
            }

            set
            {
                if (blinkingState != value)
                {
                    blinkingState = value;
                    OnPropertyChanged("BlinkingState");
                    // State is computed from this value, so its change is announced too.
                    OnPropertyChanged("State");
                }
            }
        }

        private DaliDevicePendingState pendingState;
        public DaliDevicePendingState PendingState
        {
            get
            {
                return pendingState;
            }

            set
            {
                if (pendingState != value)
                {
                    pendingState = value;
                    OnPropertyChanged("PendingState");
                    // State is computed from this value, so its change is announced too.
                    OnPropertyChanged("State");
                }
            }
        }

        /// <summary>
        /// Any pending operation wins over the blinking flag, checked in the order shown. For
        /// example, PendingState StartingBlinking gives BlinkingStartPending whatever BlinkingState
        /// is. None with BlinkingState On gives Blinking, and None with Off gives Unknown. On and
        /// Off are never returned here.
        /// </summary>
        public DaliDeviceState State
        {
            get
            {
                if (PendingState == DaliDevicePendingState.PoweringOn)
                {
                    return DaliDeviceState.OnPending;
                }
                else if (PendingState == DaliDevicePendingState.PoweringOff)
                {
                    return DaliDeviceState.OffPending;
                }
                else if (PendingState == DaliDevicePendingState.StartingBlinking)
                {
                    return DaliDeviceState.BlinkingStartPending;
                }
                else if (PendingState == DaliDevicePendingState.StoppingBlinking)
                {
                    return DaliDeviceState.BlinkingStopPending;
                }
                else if (PendingState == DaliDevicePendingState.None && BlinkingState == DaliDeviceBlinkingState.On)
                {
                    return DaliDeviceState.Blinking;
                }
                else
                {
                    return DaliDeviceState.Unknown;
                }
            }
        }

        /// <summary>
        /// Group number sent with every bus command; the constructor fills it from groupIndex by a
        /// byte cast.
        /// </summary>
        public byte Id
        {
            get; set;
        }

        public int? PowerDeviceId
        {
            get; set;
        }

        public string GroupId
        {
            get; set;
        }

        public string GroupName
        {
            get; set;
        }

        public string Name
        {
            get
            {
                if (powerDevice != null)
                {
                    return powerDevice.Name;
                }
                else
                {
                    return "?5";
                }
            }
        }

        /// <summary>
        /// Collapsed only when there is neither a power device nor any connected device; a group
        /// with devices but no power device still shows.
        /// </summary>
        public Visibility GroupVisibility
        {
            get
            {
                if (powerDevice == null && devicesConnected.Count <= 0)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        private PowerDevice powerDevice;
        public PowerDevice PowerDevice
        {
            get
            {
                return powerDevice;
            }
            set
            {
                if (powerDevice != value)
                {
                    powerDevice = value;
                    // SmallLabel, Icon, Name and GroupVisibility all read powerDevice, so each is
                    // re-announced when it changes.
                    OnPropertyChanged("PowerDevice");
                    OnPropertyChanged("SmallLabel");
                    OnPropertyChanged("Icon");
                    OnPropertyChanged("Name");
                    OnPropertyChanged("GroupVisibility");
                }
            }
        }

        /// <summary>
        /// The label depends on the domain type. A Sector is prefixed with its parent's name, and a
        /// Category with its grandparent's name when one exists. An Area uses its own name alone,
        /// and anything else gives "?".
        /// </summary>
        public string SmallLabel
        {
            get
            {
                if (powerDevice == null)
                    return "?";
                if (powerDevice.Domain.DomainType == DomainType.Sector)
                {
                    return powerDevice.Domain.Parent.Name + " " + powerDevice.Domain.Name;
                }
                else if (powerDevice.Domain.DomainType == DomainType.Category && powerDevice.Domain.Parent.Parent != null)
                {
                    return powerDevice.Domain.Parent.Parent.Name + " " + powerDevice.Domain.Name;
                }
                else if (powerDevice.Domain.DomainType == DomainType.Area)
                {
                    return powerDevice.Domain.Name;
                }
                else
                    return "?";
            }
        }

        public BitmapImage Icon
        {
            get
            {
                if (powerDevice == null)
                    return null;
                // Returns null when there is no power device or its Device is null; otherwise the
                // large preset icon is loaded.
                PowerDevice powerDev = (PowerDevice)powerDevice.Device;
                if (powerDev == null)
                    return null;

                return this.productImageHelper.LoadImage(powerDev.Preset.Icon.ImageLarge, false, ImageSize.Regular, false);
            }
        }

        public ObservableCollection<DaliDeviceViewModel> DevicesConnected
        {
            get
            {
                return this.devicesConnected;
            }
        }

        public int ChannelIndex
        {
            get;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DaliGroupViewModel(DaliGatewayViewModel gateway, byte objectIndex, int groupIndex, string groupName, string groupId, PowerDevice powerDevice, int channelIndex)
        {
            // Services come from DIHelper, so they must be registered before any group view model
            // is built.
            this.productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            this.daliCytezaHelperManager = DIHelper.GetRequiredService<IDaliCytezaHelperManager>() as IDaliCytezaHelperManager;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            this.gateway = gateway;
            this.objectIndex = objectIndex;
            this.ChannelIndex = channelIndex;

            this.devicesConnected = new ObservableCollection<DaliDeviceViewModel>();
            // Subscribed before any property is set, so adding devices later keeps GroupVisibility
            // current.
            this.devicesConnected.CollectionChanged += DevicesConnected_CollectionChanged;

            // In an unchecked context, values above 255 wrap; for example 300 becomes 44.
            this.Id = (byte)groupIndex;
            this.GroupId = groupId;
            this.GroupName = groupName;
            this.PowerDeviceId = powerDevice == null ? (int?)null : powerDevice.Id;
            // None equals the field's default, so this raises no change event.
            this.PendingState = DaliDevicePendingState.None;
            // Off differs from the default None, so this does raise BlinkingState and State;
            // StartBlinkingCommandCanExecute needs Off, not None.
            this.BlinkingState = DaliDeviceBlinkingState.Off;
            // Set last so the dependent properties it announces read fully initialised fields.
            this.PowerDevice = powerDevice;
        }

        private void DevicesConnected_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("GroupVisibility");
        }

        #endregion

        /// <summary>
        /// Needs at least one connected device and none of them blinking; an empty group can never
        /// be switched.
        /// </summary>
        private bool TurnOnCommandCanExecute()
        {

            if (this.DevicesConnected.Count > 0)
            {
                return this.DevicesConnected.All(d => d.BlinkingState == DaliDeviceBlinkingState.Off);
            }
            else
            {
                return false;
            }
        }

        private async void TurnOnCommandExecuted()
        {
            try
            {
                // Pending states are set before the await so the UI shows them while the bus
                // request runs.
                this.PendingState = DaliDevicePendingState.PoweringOn;

                foreach (var device in this.DevicesConnected)
                {
                    device.PendingState = DaliDevicePendingState.PoweringOn;
                }

                // The callback may run several times; only the report with Done set ends the
                // pending state and marks devices as on.
                await this.daliCytezaHelperManager.GetOrCreateHelper(gateway.Address).SetLightGroupAsync(this.objectIndex, this.Id, true, (progress) =>
                {
                    Console.WriteLine($"On {progress.Percentage} %");

                    if (progress.Done)
                    {
                        this.PendingState = DaliDevicePendingState.None;

                        foreach (var device in this.DevicesConnected)
                        {
                            device.PoweredOn();
                        }
                    }
                });
            }
            catch (DaliException)
            {
                // Only DaliException is handled here; the pending states set above are cleared so
                // the UI does not stay pending.
                this.PendingState = DaliDevicePendingState.None;

                foreach (var device in this.DevicesConnected)
                {
                    device.PendingState = DaliDevicePendingState.None;
                }

                var message = string.Format(Resources_Panel.errTurningOnLightGroup);

                dialogService.ShowDialog(message, true, Resources_Panel.errTitleError, DialogServiceButtons.OK, DialogServiceIcon.Stop);
            }
        }

        /// <summary>
        /// Same rule as TurnOnCommandCanExecute: some devices, none blinking.
        /// </summary>
        private bool TurnOffCommandCanExecute()
        {
            if (this.DevicesConnected.Count > 0)
            {
                return this.DevicesConnected.All(d => d.BlinkingState == DaliDeviceBlinkingState.Off);
            }
            else
            {
                return false;
            }
        }

        private async void TurnOffCommandExecuted()
        {
            try
            {
                // Mirrors TurnOnCommandExecuted, with PoweringOff and PoweredOff in place of the
                // on variants.
                this.PendingState = DaliDevicePendingState.PoweringOff;

                foreach (var device in this.DevicesConnected)
                {
                    device.PendingState = DaliDevicePendingState.PoweringOff;
                }

                await this.daliCytezaHelperManager.GetOrCreateHelper(gateway.Address).SetLightGroupAsync(this.objectIndex, this.Id, false, (progress) =>
                {
                    Console.WriteLine($"Off {progress.Percentage} %");

                    if (progress.Done)
                    {
                        this.PendingState = DaliDevicePendingState.None;

                        foreach (var device in this.DevicesConnected)
                        {
                            device.PoweredOff();
                        }
                    }
                });
            }
            catch (DaliException)
            {
                this.PendingState = DaliDevicePendingState.None;

                foreach (var device in this.DevicesConnected)
                {
                    device.PendingState = DaliDevicePendingState.None;
                }

                var message = string.Format(Resources_Panel.errTurningOffLightGroup);

                dialogService.ShowDialog(message, true, Resources_Panel.errTitleError, DialogServiceButtons.OK, DialogServiceIcon.Stop);
            }
        }

        /// <summary>
        /// Reads the group's own BlinkingState, not the devices', and requires at least one
        /// connected device.
        /// </summary>
        private bool StartBlinkingCommandCanExecute()
        {
            if (this.DevicesConnected.Count > 0)
            {
                return this.BlinkingState == DaliDeviceBlinkingState.Off;
            }
            else
            {
                return false;
            }
        }

        private async void StartBlinkingCommandExecuted()
        {
            try
            {
                // Devices get no pending value of their own here; each is only told via
                // StatePropertyChanged after the group's State has changed.
                this.PendingState = DaliDevicePendingState.StartingBlinking;

                foreach (var device in this.DevicesConnected)
                {
                    device.StatePropertyChanged();
                }

                await this.daliCytezaHelperManager.GetOrCreateHelper(gateway.Address).SetLightGroupBlinkingAsync(this.objectIndex, this.Id, true, (progress) =>
                {
                    Console.WriteLine($"StartBlinking {progress.Percentage} %");

                    if (progress.Done)
                    {
                        // Pending is cleared before BlinkingState is set, so State moves from
                        // BlinkingStartPending straight to Blinking.
                        this.PendingState = DaliDevicePendingState.None;
                        this.BlinkingState = DaliDeviceBlinkingState.On;

                        foreach (var device in this.DevicesConnected)
                        {
                            device.StartBlinking();
                        }

                        // The gateway call runs before this group's StartBlinking, so this group's
                        // timer and blinking state are set only after it returns.
                        this.gateway.StopBlinkingOfAllDevices(null);
                        // Arms the one-minute timeout; it also sets BlinkingState On again and
                        // calls StartBlinking on each device again.
                        this.StartBlinking();
                    }
                });
            }
            catch (DaliException)
            {
                this.PendingState = DaliDevicePendingState.None;

                foreach (var device in this.DevicesConnected)
                {
                    device.StatePropertyChanged();
                }

                var message = string.Format(Resources_Panel.errEnablingLightGroupBlinking);

                dialogService.ShowDialog(message, true, Resources_Panel.errTitleError, DialogServiceButtons.OK, DialogServiceIcon.Stop);
            }
        }

        /// <summary>
        /// Enabled only while the group's BlinkingState is On, which the timer clears after one
        /// minute.
        /// </summary>
        private bool StopBlinkingCommandCanExecute()
        {
            if (this.DevicesConnected.Count > 0)
            {
                return this.BlinkingState == DaliDeviceBlinkingState.On;
            }
            else
            {
                return false;
            }
        }

        private async void StopBlinkingCommandExecuted()
        {
            try
            {
                this.PendingState = DaliDevicePendingState.StoppingBlinking;

                foreach (var device in this.DevicesConnected)
                {
                    device.StatePropertyChanged();
                }

                await this.daliCytezaHelperManager.GetOrCreateHelper(gateway.Address).SetLightGroupBlinkingAsync(this.objectIndex, this.Id, false, (progress) =>
                {
                    Console.WriteLine($"StopBlinking {progress.Percentage} %");

                    if (progress.Done)
                    {
                        // Devices are switched off first, then the group's timer and state, and
                        // only then are devices told to refresh, so they see the group's final
                        // state.
                        this.PendingState = DaliDevicePendingState.None;

                        foreach (var device in this.DevicesConnected)
                        {
                            device.BlinkingOff();
                        }

                        this.StopBlinking();

                        foreach (var device in this.DevicesConnected)
                        {
                            device.StatePropertyChanged();
                        }
                    }
                });
            }
            catch (DaliException)
            {
                // Blinking was not changed before the await, so only the pending state needs
                // undoing here.
                this.PendingState = DaliDevicePendingState.None;

                foreach (var device in this.DevicesConnected)
                {
                    device.StatePropertyChanged();
                }

                var message = string.Format(Resources_Panel.errDisablingLightGroupBlinking);

                dialogService.ShowDialog(message, true, Resources_Panel.errTitleError, DialogServiceButtons.OK, DialogServiceIcon.Stop);
            }
        }

        /// <summary>
        /// Public so other code can start the timeout directly; it sends nothing to the bus.
        /// </summary>
        public void StartBlinking()
        {
            lock (this.blinkingTimerLocker)
            {
                this.BlinkingState = DaliDeviceBlinkingState.On;

                // With the default AutoReset the timer would repeat, but its first Elapsed calls
                // StopBlinking, which disposes it, so it acts once after 60000 ms.
                this.blinkingTimer = new Timer();
                this.blinkingTimer.Interval = TimeSpan.FromMinutes(1).TotalMilliseconds;
                this.blinkingTimer.Elapsed += BlinkingTimer_Elapsed;
                this.blinkingTimer.Start();

                foreach (var device in this.DevicesConnected)
                {
                    device.StartBlinking();
                }
            }
        }

        /// <summary>
        /// Sends nothing to the bus; it only drops the timer and marks the group as not blinking.
        /// </summary>
        public void StopBlinking()
        {
            lock (this.blinkingTimerLocker)
            {
                // A second call, or one after the timeout fired, finds the field null and leaves
                // BlinkingState as it is.
                if (this.blinkingTimer != null)
                {
                    // Detached before Dispose so an Elapsed already queued cannot reach this
                    // instance's handler through the old timer.
                    this.blinkingTimer.Elapsed -= BlinkingTimer_Elapsed;
                    this.blinkingTimer.Dispose();
                    this.blinkingTimer = null;

                    this.BlinkingState = DaliDeviceBlinkingState.Off;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the BlinkingState change and its events are raised off
        /// the UI thread.
        /// </summary>
        private void BlinkingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.StopBlinking();
        }
    }

    /// <summary>
    /// Of these values the group's State getter only yields Unknown, OnPending, OffPending,
    /// Blinking, BlinkingStartPending and BlinkingStopPending.
    /// </summary>
    public enum DaliDeviceState
    {
        Unknown,

        On,

        OnPending,

        Off,

        OffPending,

        Blinking,

        BlinkingStartPending,

        BlinkingStopPending,

        Loading,

        Saving,

        LampFailure,

        ECGFailure,

        ConverterFailure,

        LifetimeExceeded
    }

    public enum DaliDevicePowerState
    {
        None,

        On,

        Off
    }

    /// <summary>
    /// None means no bus request is in flight; the other values each map to one pending value of
    /// DaliDeviceState.
    /// </summary>
    public enum DaliDevicePendingState
    {
        None,

        PoweringOff,

        PoweringOn,

        StartingBlinking,

        StoppingBlinking
    }

    /// <summary>
    /// None is the field default; the group constructor replaces it with Off, and the group then
    /// switches only between On and Off.
    /// </summary>
    public enum DaliDeviceBlinkingState
    {
        None,

        On,

        Off
    }

    public enum DaliDeviceFailureState
    {
        None,

        LampFailure,

        ECGFailure,

        ConverterFailure,

        LifetimeExceeded
    }
}
