/*
 * Holds the live state of one lamp on a gateway and sends its commands through the gateway helper.
 * Commands send on, off and blink requests, and progress callbacks move the device from a pending
 * state to its final power or blinking state. Separate loading, saving, failure, pending, blinking
 * and power flags are folded into one State value by priority. Every setter that affects State
 * raises State and Menu again, so the view redraws and rebuilds the context menu. A local timer
 * counts down the blink time, and Save writes the device's group assignment while the device shows
 * as saving.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.BrandIdentity.Controls.Extensions;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.UI.Dali.Cyteza;
using JaldeMex.Omega.UI.Dali.Resources;

namespace JaldeMex.Omega.UI.Dali.Controls
{
    /// <summary>
    /// Group lists and containers find a device with == on this class, which compares references,
    /// so one lamp must be represented by a single instance.
    /// </summary>
    public class DaliDeviceViewModel : NotifyPropertyChangedBase
    {
        private ICommand turnOnCommand;
        private ICommand turnOffCommand;
        private ICommand startBlinkingCommand;
        private ICommand stopBlinkingCommand;
        /// <summary>
        /// Short address and object index are passed unchanged to every helper call to identify the
        /// lamp on the gateway.
        /// </summary>
        private byte shortAddress;
        private byte objectIndex;
        /// <summary>
        /// Chooses the tooltip and icon in the constructor and the blink timeout in
        /// BlinkingTimer_Elapsed.
        /// </summary>
        private int deviceType;
        private string name;
        /// <summary>
        /// The collection that currently lists this device; the drop handler removes the device
        /// from it and reassigns it after a successful save.
        /// </summary>
        private ObservableCollection<DaliDeviceViewModel> container;
        private DaliGatewayViewModel gateway;
        private IDaliCytezaHelperManager daliCytezaHelperManager;
        /// <summary>
        /// Guards blinkingTimer and blinkingStartTime, which are used both from the UI thread and
        /// from the timer's thread-pool thread.
        /// </summary>
        private object blinkingTimerLocker = new object();
        private IDialogService dialogService;
        private Timer blinkingTimer;
        /// <summary>
        /// The countdown is measured from this moment, not by counting ticks.
        /// </summary>
        private DateTime blinkingStartTime;
        private string imageSource;
        private bool isLoading;
        private bool isSaving;
        private DaliDeviceBlinkingState blinkingState;
        private int blinkingSecondsLeft;
        private DaliDevicePowerState powerState;
        private DaliDevicePendingState pendingState;
        private DaliDeviceFailureState failureState;

        /// <summary>
        /// A fresh menu is built on every read, and setters that change State raise Menu so the
        /// view fetches a new one. Returning null removes the menu entirely while the device is
        /// loading, saving, failed, pending or in an unknown state.
        /// </summary>
        public ContextMenu Menu
        {
            get
            {
                if (State == DaliDeviceState.Unknown || State == DaliDeviceState.Loading || State == DaliDeviceState.Saving)
                {
                    return null;
                }

                if (FailureState != DaliDeviceFailureState.None)
                {
                    return null;
                }

                if (PendingState != DaliDevicePendingState.None)
                {
                    return null;
                }

                ContextMenu menu = new ContextMenu();
                AddMenuItem(menu, Resources_Panel.txtTurnOn, TurnOnCommand, "light_on");
                AddMenuItem(menu, Resources_Panel.txtTurnOff, TurnOffCommand, "light_off");
                AddMenuItem(menu, Resources_Panel.txtStartBlinking, StartBlinkingCommand, "light_half");
                AddMenuItem(menu, Resources_Panel.txtStopBlinking, StopBlinkingCommand, "light_half");
                return menu;

                // WPF asks each item's command for CanExecute, so all four entries are present and
                // only the allowed ones are enabled.
                void AddMenuItem(ContextMenu contextMenu, string header, ICommand command, string icon)
                {
                    MenuItem menuItem = new MenuItem { Header = header, Command = command };
                    menuItem.SetValue(ControlExtensions.FontIconProperty, icon);
                    menuItem.SetValue(ControlExtensions.FontIconSizeProperty, 30d);
                    contextMenu.Items.Add(menuItem);
                }
            }
        }

        /// <summary>
        /// Each command is created on first access and then cached, so bindings always get the same
        /// instance.
        /// </summary>
        public ICommand TurnOnCommand 
        { 
            get 
            { 
                return turnOnCommand ?? (turnOnCommand = new DelegateCommand(TurnOnCommandExecuted, TurnOnCommandCanExecute)); 
            } 
        }

        public ICommand TurnOffCommand
        {
            get
            {
                return turnOffCommand ?? (turnOffCommand = new DelegateCommand(TurnOffCommandExecuted, TurnOffCommandCanExecute));
            }
        }

        public ICommand StartBlinkingCommand
        {
            get
            {
                return startBlinkingCommand ?? (startBlinkingCommand = new DelegateCommand(StartBlinkingCommandExecuted, StartBlinkingCommandCanExecute));
            }
        }

        public ICommand StopBlinkingCommand
        {
            get
            {
                return stopBlinkingCommand ?? (stopBlinkingCommand = new DelegateCommand(StopBlinkingCommandExecuted, StopBlinkingCommandCanExecute));
            }
        }

        public string TypeToolTip { get; set; } = "typ";

        public string SubType { get; set; } = "subtyp";

        public int ShortAddress 
        { 
            get 
            { 
                return shortAddress; 
            } 
        }

        public int ObjectIndex 
        { 
            get 
            { 
                return objectIndex; 
            } 
        }

        public string ImageSource
        {
            get
            {
                return imageSource;
            }
            set
            {
                if (imageSource != value)
                {
                    imageSource = value;
                    OnPropertyChanged("ImageSource");
                }
            }
        }

        public string Name 
        { 
            get 
            {   
                return name; 
            } 
            set 
            {   
                if (name != value)
                {
                    name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Loading, saving, blinking, power, pending and failure setters all raise State and Menu,
        /// because both are computed from these flags.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                if (isLoading != value)
                {
                    isLoading = value;
                    this.OnPropertyChanged("IsLoading");
                    this.OnPropertyChanged("State");
                    this.OnPropertyChanged("Menu");
                }
            }
        }

        public bool IsSaving
        {
            get
            {
                return isSaving;
            }
            set
            {
                if (isSaving != value)
                {
                    isSaving = value;
                    this.OnPropertyChanged("IsSaving");
                    this.OnPropertyChanged("State");
                    this.OnPropertyChanged("Menu");
                }
            }
        }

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
                    this.OnPropertyChanged("BlinkingState");
                    this.OnPropertyChanged("State");
                    this.OnPropertyChanged("Menu");
                }
            }
        }

        /// <summary>
        /// Returns the blink state of the first gateway group whose DevicesConnected holds this
        /// exact instance, or None when no group lists it. It is computed and raises no
        /// notification, so bindings see a change only when State is raised by a setter or by
        /// StatePropertyChanged.
        /// </summary>
        public DaliDeviceBlinkingState GroupBlinkingState
        {
            get
            {
                foreach (var group in gateway.DaliGatewayDeviceGroups)
                {
                    if (group.DevicesConnected.Any(g => g == this))
                    {
                        return group.BlinkingState;
                    }
                }

                return DaliDeviceBlinkingState.None;
            }
        }

        /// <summary>
        /// Uses the same group lookup as GroupBlinkingState, but returns the group's pending state.
        /// </summary>
        public DaliDevicePendingState GroupPendingState
        {
            get
            {
                foreach (var group in gateway.DaliGatewayDeviceGroups)
                {
                    if (group.DevicesConnected.Any(g => g == this))
                    {
                        return group.PendingState;
                    }
                }

                return DaliDevicePendingState.None;
            }
        }

        /// <summary>
        /// Written from the timer thread on every tick.
        /// </summary>
        public int BlinkingSecondsLeft
        {
            get
            {
                return blinkingSecondsLeft;
            }
            set
            {
                if (blinkingSecondsLeft != value)
                {
                    blinkingSecondsLeft = value;
                    OnPropertyChanged("BlinkingSecondsLeft");
                }
            }
        }

        public DaliDevicePowerState PowerState
        {
            get
            {
                return powerState;
            }
            set
            {
                if (powerState != value)
                {
                    powerState = value;
                    this.OnPropertyChanged("PowerState");
                    this.OnPropertyChanged("State");
                    this.OnPropertyChanged("Menu");
                }
            }
        }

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
                    this.OnPropertyChanged("PendingState");
                    this.OnPropertyChanged("State");
                    this.OnPropertyChanged("Menu");
                }
            }
        }

        public DaliDeviceFailureState FailureState
        {
            get
            {
                return failureState;
            }
            set
            {
                if (failureState != value)
                {
                    failureState = value;
                    this.OnPropertyChanged("FailureState");
                    this.OnPropertyChanged("State");
                    this.OnPropertyChanged("Menu");
                }
            }
        }

        /// <summary>
        /// Lets outside code re-evaluate State, for example after a change in group state, which
        /// this class does not observe.
        /// </summary>
        public void StatePropertyChanged()
        {
            this.OnPropertyChanged("State");
        }

        /// <summary>
        /// Checks in a fixed order: loading, then saving, then each failure kind, then the device's
        /// own pending power change, then its own or its group's pending blink. Only when nothing
        /// is pending on the device does it check its own or its group's blinking, and then power.
        /// Example: no failure, PendingState None, GroupBlinkingState On and PowerState On give
        /// Blinking, because blinking is tested before power. Unknown results when nothing matches,
        /// such as PendingState None with PowerState neither On nor Off. Each read walks the
        /// gateway's groups at least twice.
        /// </summary>
        public DaliDeviceState State
        {
            get
            {
                Console.WriteLine($"S={IsSaving} F={FailureState} BL={BlinkingState} PW={PowerState} PEND={PendingState} GP={GroupPendingState}");

                if (IsLoading)
                {
                    return DaliDeviceState.Loading;
                }

                if (IsSaving)
                {
                    return DaliDeviceState.Saving;
                }

                if (FailureState == DaliDeviceFailureState.LampFailure)
                {
                    return DaliDeviceState.LampFailure;
                }

                if (FailureState == DaliDeviceFailureState.ECGFailure)
                {
                    return DaliDeviceState.ECGFailure;
                }

                if (FailureState == DaliDeviceFailureState.ConverterFailure)
                {
                    return DaliDeviceState.ConverterFailure;
                }

                if (FailureState == DaliDeviceFailureState.LifetimeExceeded)
                {
                    return DaliDeviceState.LifetimeExceeded;
                }

                if (PendingState == DaliDevicePendingState.PoweringOn)
                {
                    return DaliDeviceState.OnPending;
                }

                if (PendingState == DaliDevicePendingState.PoweringOff)
                {
                    return DaliDeviceState.OffPending;
                }

                // Group pending is tested only after the device's own power request, so a lamp
                // switching on inside a group that is starting to blink shows OnPending.
                if (PendingState == DaliDevicePendingState.StartingBlinking || GroupPendingState == DaliDevicePendingState.StartingBlinking)
                {
                    return DaliDeviceState.BlinkingStartPending;
                }

                if (PendingState == DaliDevicePendingState.StoppingBlinking || GroupPendingState == DaliDevicePendingState.StoppingBlinking)
                {
                    return DaliDeviceState.BlinkingStopPending;
                }

                if (PendingState == DaliDevicePendingState.None)
                {
                    if (BlinkingState == DaliDeviceBlinkingState.On || GroupBlinkingState == DaliDeviceBlinkingState.On)
                    {
                        return DaliDeviceState.Blinking;
                    }

                    if (PowerState == DaliDevicePowerState.On)
                    {
                        return DaliDeviceState.On;
                    }
                    else if (PowerState == DaliDevicePowerState.Off)
                    {
                        Console.WriteLine("Off");
                        return DaliDeviceState.Off;
                    }
                }

                Console.WriteLine($"UNKNOWN S={IsSaving} F={FailureState} BL={BlinkingState} PW={PowerState} PEND={PendingState} GP={GroupPendingState}");

                return DaliDeviceState.Unknown;
            }
        }

        public ObservableCollection<DaliDeviceViewModel> Container
        {
            get
            {
                return container;
            }
            set
            {
                container = value;
            }
        }

        /// <summary>
        /// Taken from the constructor's association argument, so it is never null for instances
        /// built here.
        /// </summary>
        public int? DeviceGroup { get; }
        /// <summary>
        /// The drop handler sets this while a save runs, so repeated drops of the same device are
        /// ignored.
        /// </summary>
        public bool IsDropping { get; set; }

        /// <summary>
        /// Resolves the dialog and helper services from the DI container, names the lamp after its
        /// short address and picks the tooltip and icon from deviceType.
        /// </summary>
        public DaliDeviceViewModel(DaliGatewayViewModel gateway, byte objectIndex, byte shortAddress, int deviceType, int subType, int association)
        {
            this.gateway = gateway;
            this.shortAddress = shortAddress;
            this.objectIndex = objectIndex;
            this.deviceType = deviceType;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            this.daliCytezaHelperManager = DIHelper.GetRequiredService<IDaliCytezaHelperManager>() as IDaliCytezaHelperManager;
            // The name is one-based: shortAddress 4 gives txtLight followed by 5.
            this.name = $"{Resources_Panel.txtLight} {shortAddress + 1}";

            // A deviceType outside the listed cases keeps the default tooltip "typ" and no icon.
            switch (deviceType)
            {
                case 0:
                    this.TypeToolTip = Resources_Panel.txtFluorescentLamp;
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-0.png";
                    break;

                case 1:
                    this.TypeToolTip = Resources_Panel.txtSelfContainedBatteryLamp;
                    // For this type the icon depends on subType, and a subType other than 0 or 128
                    // leaves ImageSource unset.
                    switch (subType)
                    {
                        case 0:
                            this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-1.png";
                            break;
                        case 128:
                            this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-81.png";
                            break;
                    }
                    break;

                case 2:
                    this.TypeToolTip = "Discharge Lamp";
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-2.png";
                    break;

                case 3:
                    this.TypeToolTip = "Low Voltage Halogen Lamp";
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-3.png";
                    break;

                case 4:
                    this.TypeToolTip = "Incandescent Lamp";
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-4.png";
                    break;

                case 5:
                    this.TypeToolTip = "0..10V Converter";
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-5.png";
                    break;

                case 6:
                    this.TypeToolTip = "LED Module";
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-6.png";
                    break;

                case 7:
                    this.TypeToolTip = "Relais Module";
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-7.png";
                    break;

                case 8:
                    this.TypeToolTip = "ECG with Colour Control";
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-8.png";
                    break;
                case 65:
                    this.TypeToolTip = "Swicthable Battery Lamp with color control";
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-0.png";
                    break;
                case 129:
                    this.TypeToolTip = "Non switchable Battery Lamp";
                    this.ImageSource = "/JaldeMex.jalneTix.UI.Dali;component/Assets/DeviceIcons/ltyp-81.png";
                    break;


            }
            this.DeviceGroup = association;
            // The subType is shown as two-digit hex, for example 128 becomes "0x80".
            this.SubType = string.Format("0x{0:X2}", subType);
        }

        /// <summary>
        /// Allowed only when the device is idle and healthy, has nothing pending, is known to be
        /// off, and neither it nor its group is blinking. TurnOff uses the same rule but requires
        /// PowerState On.
        /// </summary>
        private bool TurnOnCommandCanExecute()
        {
            return
                !this.IsSaving &&
                !this.IsLoading &&
                this.FailureState == DaliDeviceFailureState.None &&
                this.PendingState == DaliDevicePendingState.None &&
                this.PowerState == DaliDevicePowerState.Off &&
                this.BlinkingState != DaliDeviceBlinkingState.On &&
                this.GroupBlinkingState != DaliDeviceBlinkingState.On;
        }

        private async void TurnOnCommandExecuted()
        {
            try
            {
                // Setting the pending state first makes State OnPending, which makes every
                // CanExecute false and hides the menu, so the request cannot be sent twice while
                // it runs.
                this.PendingState = DaliDevicePendingState.PoweringOn;

                // A helper is fetched for the gateway's address on each call.
                var helper = daliCytezaHelperManager.GetOrCreateHelper(gateway.Address);

                // This sends level 255 to turn the lamp on, and turn-off sends 0. The final state
                // is applied only when a progress report says Done, not when the await returns.
                await helper.SetLightAsync(objectIndex, shortAddress, 255, (progress) =>
                {
                    Console.WriteLine($"On {progress.Percentage} %");

                    if (progress.Done)
                    {
                        this.PendingState = DaliDevicePendingState.None;
                        this.PowerState = DaliDevicePowerState.On;
                    }
                });
            }
            catch (DaliException)
            {
                // Only DaliException is handled here: pending is cleared so the lamp can be used
                // again with its last known power state, and an error dialog is shown. Other
                // exception types are not caught.
                this.PendingState = DaliDevicePendingState.None;
                string message = String.Format(Resources_Panel.errTurningOnLight);
                dialogService.ShowDialog(message, true, Resources_Panel.errTitleError);
            }
        }

        private bool TurnOffCommandCanExecute()
        {
            return
                !this.IsSaving &&
                !this.IsLoading &&
                this.FailureState == DaliDeviceFailureState.None &&
                this.PendingState == DaliDevicePendingState.None &&
                this.PowerState == DaliDevicePowerState.On &&
                this.BlinkingState != DaliDeviceBlinkingState.On &&
                this.GroupBlinkingState != DaliDeviceBlinkingState.On;
        }

        private async void TurnOffCommandExecuted()
        {
            try
            {
                // Follows the same flow as turning on, with OffPending and level 0.
                this.PendingState = DaliDevicePendingState.PoweringOff;

                var helper = daliCytezaHelperManager.GetOrCreateHelper(gateway.Address);

                await helper.SetLightAsync(objectIndex, shortAddress, 0, (progress) =>
                {
                    Console.WriteLine($"Off {progress.Percentage} %");

                    if (progress.Done)
                    {
                        this.PendingState = DaliDevicePendingState.None;
                        this.PowerState = DaliDevicePowerState.Off;
                    }
                });
            }
            catch (DaliException)
            {
                this.PendingState = DaliDevicePendingState.None;
                string message = String.Format(Resources_Panel.errTurningOffLight);
                dialogService.ShowDialog(message, true, Resources_Panel.errTitleError);
            }
        }

        /// <summary>
        /// Unlike the power commands, this does not check power state; BlinkingState must be
        /// exactly Off and the group must not be blinking.
        /// </summary>
        private bool StartBlinkingCommandCanExecute()
        {
            return
                !this.IsSaving &&
                !this.IsLoading &&
                this.FailureState == DaliDeviceFailureState.None &&
                this.PendingState == DaliDevicePendingState.None &&
                this.BlinkingState == DaliDeviceBlinkingState.Off &&
                this.GroupBlinkingState != DaliDeviceBlinkingState.On;
        }

        private async void StartBlinkingCommandExecuted()
        {
            try
            {
                // The pending state makes State show BlinkingStartPending while the request runs.
                this.BlinkingStarting();

                var helper = daliCytezaHelperManager.GetOrCreateHelper(gateway.Address);

                await helper.SetLightBlinkingAsync(objectIndex, shortAddress, true, (progress) =>
                {
                    Console.WriteLine($"StartBlinking {progress.Percentage} %");

                    if (progress.Done)
                    {
                        this.PendingState = DaliDevicePendingState.None;
                        // On completion the device hands itself to the gateway's
                        // StopBlinkingOfAllDevices before StartBlinking sets BlinkingState On and
                        // starts the local countdown.
                        gateway.StopBlinkingOfAllDevices(this);
                        this.StartBlinking();
                    }
                });
            }
            catch (DaliException)
            {
                this.PendingState = DaliDevicePendingState.None;
                string message = String.Format(Resources_Panel.errEnablingLightBlinking);
                dialogService.ShowDialog(message, true, Resources_Panel.errTitleError);
            }
        }

        /// <summary>
        /// Requires this device itself to be blinking, so a device that blinks only through its
        /// group cannot be stopped here.
        /// </summary>
        private bool StopBlinkingCommandCanExecute()
        {
            return
                !this.IsSaving &&
                !this.IsLoading &&
                this.FailureState == DaliDeviceFailureState.None &&
                this.PendingState == DaliDevicePendingState.None &&
                this.BlinkingState == DaliDeviceBlinkingState.On &&
                this.GroupBlinkingState != DaliDeviceBlinkingState.On;
        }

        private async void StopBlinkingCommandExecuted()
        {
            try
            {
                // The pending state makes State show BlinkingStopPending while the request runs.
                this.BlinkingStopping();

                var helper = daliCytezaHelperManager.GetOrCreateHelper(gateway.Address);

                await helper.SetLightBlinkingAsync(objectIndex, shortAddress, false, (progress) =>
                {
                    Console.WriteLine($"StopBlinking {progress.Percentage} %");

                    if (progress.Done)
                    {
                        Console.WriteLine("x1");
                        this.PendingState = DaliDevicePendingState.None;
                        // StopBlinking disposes the timer and sets BlinkingState and PowerState to
                        // Off. The setters that follow do nothing when the value is unchanged.
                        this.StopBlinking();
                        this.OnPropertyChanged("State");
                        this.BlinkingState = DaliDeviceBlinkingState.Off;
                        this.PowerState = DaliDevicePowerState.Off;
                        Console.WriteLine("x2");
                    }
                });
            }
            catch (DaliException)
            {
                this.PendingState = DaliDevicePendingState.None;
                string message = String.Format(Resources_Panel.errDisablingLightBlinking);
                dialogService.ShowDialog(message, true, Resources_Panel.errTitleError);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread every 200 ms. The seconds left are the type's timeout minus
        /// the whole seconds since blinkingStartTime; deviceType 1 gets 10 seconds and every other
        /// type gets 60. Example: type 6 after 12.7 s gives 60 - 12 = 48, and after 60.0 s it gives
        /// 0, which stops blinking.
        /// </summary>
        private void BlinkingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            int timeOut = 60;

            switch (deviceType)
            {
                case 0:
                    timeOut = 60;
                    break;
                case 1:
                    timeOut = 10;
                    break;
                case 2:
                    timeOut = 60;
                    break;
                case 3:
                    timeOut = 60;
                    break;
                case 4:
                    timeOut = 60;
                    break;
                case 5:
                    timeOut = 60;
                    break;
                case 6:
                    timeOut = 60;
                    break;
                case 7:
                    timeOut = 60;
                    break;
                case 8:
                    timeOut = 60;
                    break;
                case 65:
                    timeOut = 60;
                    break;
                case 129:
                    timeOut = 60;
                    break;
            }

            // Taking the lock here means a tick never reads a start time while StartBlinking is
            // resetting it.
            lock (this.blinkingTimerLocker)
            {
                this.BlinkingSecondsLeft = timeOut - (int)(DateTime.Now - this.blinkingStartTime).TotalSeconds;
            }

            // Several ticks may reach this point after the time runs out; a repeated StopBlinking
            // finds a null timer and only resets the states.
            if (this.BlinkingSecondsLeft <= 0)
            {
                this.StopBlinking();
            }
        }

        /// <summary>
        /// PoweredOn and the methods below let code outside this class apply a result to this
        /// device. Each one clears or sets the pending state together with the final state.
        /// </summary>
        public void PoweredOn()
        {
            this.PendingState = DaliDevicePendingState.None;
            this.PowerState = DaliDevicePowerState.On;
        }

        public void PoweredOff()
        {
            this.PendingState = DaliDevicePendingState.None;
            this.PowerState = DaliDevicePowerState.Off;
        }

        public void BlinkingStarting()
        {
            this.PendingState = DaliDevicePendingState.StartingBlinking;
        }

        public void BlinkingStopping()
        {
            this.PendingState = DaliDevicePendingState.StoppingBlinking;
        }

        /// <summary>
        /// Sets only the flag and starts no countdown timer, unlike StartBlinking.
        /// </summary>
        public void BlinkingOn()
        {
            this.PendingState = DaliDevicePendingState.None;
            this.BlinkingState = DaliDeviceBlinkingState.On;
        }

        /// <summary>
        /// Also forces PowerState Off, as StopBlinking does.
        /// </summary>
        public void BlinkingOff()
        {
            this.PendingState = DaliDevicePendingState.None;
            this.BlinkingState = DaliDeviceBlinkingState.Off;
            this.PowerState = DaliDevicePowerState.Off;
        }

        /// <summary>
        /// Creates a new timer on each call. The start time is set inside the lock that the tick
        /// handler takes, so the first tick, 200 ms later, always sees the new start time.
        /// </summary>
        public void StartBlinking()
        {
            lock (this.blinkingTimerLocker)
            {
                if (this.blinkingTimer != null)
                {
                    this.blinkingTimer.Elapsed -= this.BlinkingTimer_Elapsed;
                    this.blinkingTimer.Dispose();
                }

                this.blinkingTimer = new Timer();
                this.blinkingTimer.Interval = 200;
                this.blinkingTimer.Elapsed += this.BlinkingTimer_Elapsed;
                this.blinkingTimer.Start();
                this.BlinkingState = DaliDeviceBlinkingState.On;
                this.blinkingStartTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Can be called when no timer exists; it then only resets BlinkingState and PowerState to
        /// Off.
        /// </summary>
        public void StopBlinking()
        {
            lock (this.blinkingTimerLocker)
            {
                if (this.blinkingTimer != null)
                {
                    this.blinkingTimer.Elapsed -= this.BlinkingTimer_Elapsed;
                    this.blinkingTimer.Dispose();
                    this.blinkingTimer = null;
                }

                this.BlinkingState = DaliDeviceBlinkingState.Off;
                this.PowerState = DaliDevicePowerState.Off;
            }
        }

        /// <summary>
        /// While saving, State is Saving, so the menu is hidden and the commands are disabled. The
        /// finally block clears IsSaving even when the helper throws, and the exception still
        /// reaches the caller, which the drop handler relies on to roll back. The channel drop
        /// handler passes null as group.
        /// </summary>
        public async System.Threading.Tasks.Task Save(byte? group)
        {
            try
            {
                this.IsSaving = true;

                var helper = daliCytezaHelperManager.GetOrCreateHelper(gateway.Address);

                await helper.SetSingleDeviceConfigurationAsync(objectIndex, shortAddress, group);
            }
            finally
            {
                this.IsSaving = false;
            }
        }
    }
}
