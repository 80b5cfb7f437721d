/*
 * Wraps one discovered IP device for display. The constructor copies the device's addresses, bus
 * state description, firmware status, update log and unicast state into bindable properties. It
 * then subscribes to the device's PropertyChanged so that later firmware, log and unicast changes
 * flow into this view model. Selection writes go straight to the device and are reported to the
 * parent discovery view model. The blocking device actions, LED blink and reset, show a progress
 * bar that a background worker animates, started just before the blocking call.
 */
using lanleLor.Base.ViewModels;
using lanleLor.Ip.IPRS30;
using lanleLor.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Threading;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Helpers;
using lanleLor.Base.Localization;

namespace lanleLor.Ip.ViewModels
{
    public class IpDeviceViewModel: ViewModelBase
    {
        /// <summary>
        /// Created lazily by the IPAddress getter, so reading it through the property never yields
        /// null.
        /// </summary>
        private IPAddressComparableWrapper _ipAddress;

        private IPAddressComparableWrapper _ipAddressUsedToFindDevice;

        protected IpDiscoveryViewModel Parent { get; }
        
        public IIPDevice IpDevice { get; }
        
        /// <summary>
        /// Filled once in the constructor. An empty collection is what makes IsAddressValid true.
        /// </summary>
        public ICollection<MessageWithLevel> DeviceAddressValidationMessages { get; }
        
        /// <summary>
        /// Text of the DescriptionAttribute on the device's bus-state enum value, read once at
        /// construction and not refreshed later.
        /// </summary>
        public string BusState { get; }

        private bool _isAddressValid;
        
        public bool IsAddressValid {
            get { return _isAddressValid; }
            set { 
                _isAddressValid=value;
                OnPropertyChanged("IsAddressValid");
            }
        }

        /// <summary>
        /// The selection state lives on the device, not in this view model. Setting it writes
        /// through to the device, raises change notification, then informs the parent twice in
        /// order: first DeviceSelectionChanged with the device, then
        /// NotifyThatDeviceSelectionHasChanged with this view model.
        /// </summary>
        public bool IsSelected {
            get { return IpDevice.IsSelected; }
            set {
                IpDevice.IsSelected = value;
                OnPropertyChanged("IsSelected"); // for a parent layer which needs to know about current selection
                OnPropertyChanged("IsSelected"); // for the controls using the binding
                Parent.DeviceSelectionChanged (IpDevice); // for the parent layer - allows to register/process an action after the current selection is changed
                Parent.NotifyThatDeviceSelectionHasChanged(this);
            }
        }

        private bool _isSelectionEnabled;
        public bool IsSelectionEnabled
        {
            get
            {
                return _isSelectionEnabled;
            }
            set
            {
                _isSelectionEnabled = value;
                OnPropertyChanged("IsSelectionEnabled");
            }
        }

        private ActionDescription _actionDescription;
        public ActionDescription ActionDescription {
            get { return _actionDescription; }
            set {
                _actionDescription = value;
                OnPropertyChanged("ActionDescription");
            }
        }


        private FirmwareStatus _firmwareStatus;
        public FirmwareStatus FirmwareStatus {
            get { return _firmwareStatus; }
            // Keeps FirmwareStatusRendered in step: every assignment also refreshes the ToString
            // text and raises notifications for both properties.
            private set { 
                _firmwareStatus = value;
                FirmwareStatusRendered = value.ToString();
                OnPropertyChanged("FirmwareStatusRendered");
                OnPropertyChanged("FirmwareStatus");
            }
        }
        
        public string FirmwareStatusRendered { get; private set; }

        private UpdateLog _updateLog;
        public UpdateLog UpdateLog
        {
            get { return _updateLog; }
            private set
            {
                _updateLog = value;
                OnPropertyChanged("UpdateLog");
            }
        }

        public bool UnicastIsActive { get; }

        /// <summary>
        /// Holds "-" for non-unicast devices or an Unknown state, otherwise the localized Yes or
        /// No.
        /// </summary>
        public string UnicastIsActiveRendered { get; private set; }

        private ViewModelBase _additionalDeviceData;

        public IpDeviceViewModel(IIPDevice ipDevice, IpDiscoveryViewModel parent)
        {
            // NotApplicable stays as the firmware status for any device that is not an
            // IUpdateableDevice.
            IsEnabled = true;
            FirmwareStatus = FirmwareStatus.NotApplicable;
            
            // get initial firmware status
            if (ipDevice is IUpdateableDevice updateableDevice)
            {
                FirmwareStatus = updateableDevice.FirmwareStatus;
                UpdateLog = updateableDevice.LastUpdateLog;
            }
            
            IpDevice = ipDevice;
            Parent = parent;
            // Reading IPAddress creates the wrapper on first access, so the device's address is
            // stored into a fresh wrapper here.
            IPAddress.IPAddress = ipDevice.IPAddress; 
            IPAddressUsedToFindDevice.IPAddress = ipDevice.IPAddressUsedToFindDevice;
            Tag = string.Empty;

            BusState = ReflectionUtils.ExtractAttributeFromEnumValue<DescriptionAttribute>(ipDevice.BusState).Description;
            
            //Surveil device property changes
            IpDevice.PropertyChanged += IpDeviceOnPropertyChanged;

            // unicast state rendering
            UnicastIsActiveRendered = "-";
            if (ipDevice is IUnicastDevice unicastDevice)
            {
                UpdateUnicastRenderedValue(unicastDevice);   
            }
            
            // Validation runs only here, and the device property handler never recomputes it.
            // Later device changes therefore leave these messages and IsAddressValid as they were
            // at construction.
            DeviceAddressValidationMessages = GetValidationMessages();
            
            IsAddressValid = !DeviceAddressValidationMessages.Any();

            IsSelectionEnabled = true;
        }

        /// <summary>
        /// Returns an empty list when the subnet mask is valid. Otherwise it returns one
        /// Error-level message with the localized DifferentSubnetworkTooltip text.
        /// </summary>
        private List<MessageWithLevel> GetValidationMessages()
        {
            var validationResults = new List<MessageWithLevel>();
            if (!IpDevice.SubnetMaskIsValid)
            {
                validationResults.Add(new MessageWithLevel()
                    {Message = LocalizableStrings.Instance.GetString("DifferentSubnetworkTooltip"), MessageLevel = MessageLevel.Error});
            }

            return validationResults;
        }

        /// <summary>
        /// Sets a fresh running ActionDescription and starts its fake progress at 100 ms per step.
        /// It then blocks on the device call and clears the property afterwards.
        /// </summary>
        public void BlinkLedOnDevice()
        {
            ActionDescription = new ActionDescription
            {
                ActionName = ExtensionMethods.Localized("BlinkingLed"),
                IsRunning = true,
                Value = 0,
            };

            // The implementation of BlinkLedOnDevice is blocking, thus, we need to fake the progress bar
            // on a separate thread
            DisplayActionDescription(ActionDescription, 100);
            IpDevice.BlinkLedOnDevice();
            ActionDescription = null; // end-marker for the background animation
        }

        /// <summary>
        /// Same sequence as BlinkLedOnDevice: show a running action, animate it in the background,
        /// block on the device reset, then clear it.
        /// </summary>
        public void ResetDevice()
        {
            ActionDescription = new ActionDescription
            {
                ActionName = ExtensionMethods.Localized("Restarting"),
                IsRunning = true,
                Value = 0,
            };

            // The implementation of ResetDevice is blocking, thus, we need to fake the progress bar
            // on a separate thread
            DisplayActionDescription(ActionDescription, 100);
            IpDevice.ResetDevice();
            ActionDescription = null; // end-marker for the background animation
        }

        public string Tag { get; protected set; }

        public IPAddressComparableWrapper IPAddress
        {
            get { return _ipAddress ?? (_ipAddress = new IPAddressComparableWrapper()); }
            protected set
            {
                _ipAddress = value;
            }
        }

        public IPAddressComparableWrapper IPAddressUsedToFindDevice
        {
            get { return _ipAddressUsedToFindDevice ?? (_ipAddressUsedToFindDevice = new IPAddressComparableWrapper()); }
            protected set
            {
                _ipAddressUsedToFindDevice = value;
            }
        }

        public ViewModelBase AdditionalDeviceData
        {
            get { return _additionalDeviceData; }
            set
            {
                _additionalDeviceData = value; 
                OnPropertyChanged("AdditionalDeviceData");
            }
        }

        private void IpDeviceOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Expects the sender to be the concrete Devices.IpDevice; the cast throws for any
            // other sender type.
            var changedDevice = (Devices.IpDevice) sender;
            if (propertyChangedEventArgs.PropertyName == nameof(IUpdateableDevice.FirmwareStatus))
            {
                // Firmware status changes are marshalled to the UI dispatcher at Render priority,
                // and Invoke waits until the change is applied. With no current Application or
                // dispatcher the update is skipped. The log and unicast branches below run on the
                // thread that raised the event.
                Application.Current?.Dispatcher?.Invoke(() =>
                {
                    FirmwareStatus = changedDevice.FirmwareStatus;
                }, DispatcherPriority.Render);
            }
            else if (propertyChangedEventArgs.PropertyName == nameof(IUpdateableDevice.LastUpdateLog))
            {
                if (sender is IUpdateableDevice changedUpdateableDevice)
                {
                    UpdateLog = changedUpdateableDevice.LastUpdateLog;
                }
            }
            else if (propertyChangedEventArgs.PropertyName == nameof(IUnicastDevice.UnicastState))
            {
                if (sender is IUnicastDevice changedUnicastDevice)
                {
                    UpdateUnicastRenderedValue(changedUnicastDevice);   
                }
            }
        }

        /// <summary>
        /// Maps Unknown to "-", UnicastIsActive to localized Yes, and every other state to
        /// localized No. It raises the change notification once, whichever branch was taken.
        /// </summary>
        private void UpdateUnicastRenderedValue(IUnicastDevice device)
        {
            if (device.UnicastState == UnicastState.Unknown)
            {
                UnicastIsActiveRendered = "-";
            }
            else
            {
                if (device.UnicastState == UnicastState.UnicastIsActive)
                {
                    UnicastIsActiveRendered = LocalizableStrings.Instance.GetString("Yes");
                }
                else
                {
                    UnicastIsActiveRendered = LocalizableStrings.Instance.GetString("No");
                }
            }

            OnPropertyChanged("UnicastIsActiveRendered");
        }

        /// <summary>
        /// Starts a BackgroundWorker without waiting for it. The worker adds 1 to
        /// actionDescription.Value every singleDelay milliseconds, Steps + 5 times in total. For
        /// example, Steps 20 with singleDelay 100 gives 25 increments over about 2.5 seconds. The
        /// worker holds the passed object itself, so replacing the caller's property does not stop
        /// its counting.
        /// </summary>
        protected static void DisplayActionDescription(ActionDescription actionDescription, int singleDelay)
        {
            var progressBarFaker = new BackgroundWorker();
            progressBarFaker.DoWork += (o, e) =>
            {
                var dummyList = new List<int>(Enumerable.Range(0, actionDescription.Steps + 5));
                // the +5 serves that we fill the progress bar to its end
                dummyList.ForEach(i =>
                {
                    System.Threading.Thread.Sleep(singleDelay);
                    actionDescription.Value += 1;
                });
            };
            progressBarFaker.RunWorkerAsync();
        }
    }
}
