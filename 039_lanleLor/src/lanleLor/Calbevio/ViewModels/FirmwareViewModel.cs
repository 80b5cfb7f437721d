/*
 * Backs the firmware page for a sensor that supports updates. It shows the firmware, bootloader
 * and hardware versions, the sensor state and the serial, and lists the files the firmware
 * provider offers. An update can start only when a file is selected and configuration mode is on,
 * which arrives through SwitchToReadWriteEvent. The update runs on a worker task, which first
 * publishes a progress dialog. It then loads the chosen file and hands it to the device's updater,
 * with this object as the logger. Version refresh and re-enabling are posted back to the captured
 * UI context.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using lanleLor.AnalogDevice.Interfaces;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Logger;
using lanleLor.Calbevio.Exceptions;
using lanleLor.Calbevio.Firmware;
using lanleLor.Calbevio.FirmwareUpdate;
using lanleLor.Calbevio.FirmwareUpdate.States;
using lanleLor.Calbevio.Localization;
using lanleLor.Calbevio.Model;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Calbevio.ViewModels
{
    public class FirmwareViewModel : CalbevioViewModelBase, IFirmwareUpdateLogger, IChannelAssociatedElement
    {
        private readonly Logger _logger = Logger.GetLogger();
        private readonly ICalbevioDevice _calbevioDevice;
        private readonly IFirmwareProvider _firmwareProvider;
        private FileInfo _selectedFirmwareFile;
        private string _firmwareVersion;
        private string _bootLoadedVersion;
        private string _hardwareVersion;
        private string _stateOfSensor;
        private string _wesaSerial;
        /// <summary>
        /// _canStartUpdate follows the file selection. _isInConfigurationMode starts false and only
        /// SetReadOnlyMode changes it, so starting stays blocked until a read/write switch event
        /// arrives.
        /// </summary>
        private bool _canStartUpdate;
        private bool _isInConfigurationMode;
        private BootState _bootState;
        private readonly IEventAggregator _eventAggregator;

        public FirmwareViewModel(ICalbevioDevice model, IFirmwareProvider firmwareProvider, IFirmwareUpdateProgressLogger firmwareUpdateProgressLogger, IEventAggregator eventAggregator) : base(model)
        {
            _calbevioDevice = model;
            _firmwareProvider = firmwareProvider;
            FirmwareUpdater = model.FirmwareUpdater;
            FirmwareFiles = firmwareProvider.GetAvailableFirmwareFiles();
            FirmwareUpdateProgressLogger = firmwareUpdateProgressLogger;
            // Dashes show until OnEnter or a finished update supplies real values.
            FirmwareVersion = "-";
            BootloaderVersion = "-";
            HardwareVersion = "-";
            StateOfSensor = "-";
            WesaSerial = "-";
            // ReadBootVersion only queues its work on the dispatcher, so StateOfSensor keeps the
            // dash until the UI thread runs that work.
            ReadBootVersion();
            // The serial is read once here; neither refresh method below updates it.
            WesaSerial = model.WesaSerial;
            _eventAggregator = eventAggregator;
            // Dispose removes this subscription.
            _eventAggregator.GetEvent<SwitchToReadWriteEvent>().Subscribe(SetReadOnlyMode);
            StartUpdate = new DelegateBasedCommand(InternalStartUpdate);
        }

        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                _firmwareVersion = value;
                OnPropertyChanged(nameof(FirmwareVersion));
            }
        }

        public string BootloaderVersion
        {
            get { return _bootLoadedVersion; }
            set
            {
                _bootLoadedVersion = value;
                OnPropertyChanged(nameof(BootloaderVersion));
            }
        }

        public string HardwareVersion
        {
            get { return _hardwareVersion; }
            set
            {
                _hardwareVersion = value;
                OnPropertyChanged(nameof(HardwareVersion));
            }
        }

        public string StateOfSensor
        {
            get { return _stateOfSensor; }
            set
            {
                _stateOfSensor = value;
                OnPropertyChanged(nameof(StateOfSensor));
            }
        }

        public string WesaSerial
        {
            get { return _wesaSerial; }
            set
            {
                _wesaSerial = value;
                OnPropertyChanged(nameof(WesaSerial));
            }
        }

        public IFirmwareUpdater FirmwareUpdater { get; }
        public IFirmwareUpdateProgressLogger FirmwareUpdateProgressLogger { get; }

        public IEnumerable<FileInfo> FirmwareFiles { get; set; }

        public ICommand StartUpdate { get; }

        public FileInfo SelectedFirmwareFile
        {
            get { return _selectedFirmwareFile; }
            set
            {
                _selectedFirmwareFile = value;
                // Choosing a file sets the start flag, and clearing the selection resets it.
                CanStartUpdate = _selectedFirmwareFile != null;
                OnPropertyChanged(nameof(SelectedFirmwareFile));
            }
        }

        public bool CanStartUpdate
        {
            // Both flags must hold, so the setter alone cannot enable starting; for example, a
            // file selected while read-only still reads false.
            get { return _canStartUpdate && _isInConfigurationMode; }
            set
            {
                _canStartUpdate = value;
                OnPropertyChanged(nameof(CanStartUpdate));
            }
        }

        public BootState BootState
        {
            get { return _bootState; }
            set
            {
                _bootState = value;
                OnPropertyChanged(nameof(BootState));
            }
        }

        private void RefreshFirmwareInformation()
        {
            // Copies the versions held on the device model rather than querying the bootloader;
            // StateOfSensor and the serial are left unchanged.
            FirmwareVersion = Device.FirmwareVersion;
            BootloaderVersion = Device.BootloaderVersion;
            HardwareVersion = Device.HardwareVersion;
        }

        private void ReadBootVersion()
        {
            try
            {
                    // The mapping runs later on the UI dispatcher: state 0 shows Bootloader, 1
                    // shows Application and any other value shows Unknown. The try covers only the
                    // queuing, so exceptions inside the action are raised on the dispatcher, not
                    // caught here.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                    switch (Device.StateOfSensor)
                    {
                        case 0:
                            StateOfSensor = LocalizableStrings.GetValue(LocalizableStrings.Messages, "Bootloader");
                            break;
                        case 1:
                            StateOfSensor = LocalizableStrings.GetValue(LocalizableStrings.Messages, "Application");
                            break;
                        default:
                            StateOfSensor = LocalizableStrings.GetValue(AnalogDevice.Localization.LocalizableStrings.Messages, "Unknown");
                            break;
                    }
                }), System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception e)
            {
                _logger.LogError(e, "Error when reading boot version.");
            }
        }

        private void SetReadOnlyMode(bool isInReadOnlyMode)
        {
            _isInConfigurationMode = !isInReadOnlyMode;
            // Raised by name because the CanStartUpdate getter reads _isInConfigurationMode, which
            // has no property of its own to notify.
            OnPropertyChanged("CanStartUpdate");
        }

        private void FirmwareViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void InternalStartUpdate()
        {
            // Disabled first, so a second click cannot start another update while this one runs.
            CanStartUpdate = false;
            FirmwareUpdateProgressLogger.CurrentAction = string.Empty;
            // Captured on the calling thread, because the task below runs elsewhere and posts its
            // UI changes back through this context.
            SynchronizationContext sc = SynchronizationContext.Current;

            Task.Factory.StartNew(() =>
            {
                FirmwareUpdateProgressViewModel firmwareUpdateProgressViewModel = null;
                try
                {
                    // Each run starts with a reset logger and a new progress view model, published
                    // as the busy indicator before the firmware file is loaded.
                    FirmwareUpdateProgressLogger.Reset();
                    firmwareUpdateProgressViewModel =
                        new FirmwareUpdateProgressViewModel(Device, FirmwareUpdateProgressLogger, this._eventAggregator);
                    _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(firmwareUpdateProgressViewModel);
                    Firmware.Firmware newFirmware = this._firmwareProvider.LoadFirmware(SelectedFirmwareFile.FullName);
                    // This object is passed as the IFirmwareUpdateLogger, so updater messages
                    // reach Log. The post below is reached only after this call returns.
                    _calbevioDevice.FirmwareUpdater.StartFirmwareUpdate(newFirmware, this);
                    sc.Post(d =>
                    {
                        // Versions are re-read from the bootloader so the page shows what the
                        // sensor reports after the update.
                        RefreshVersionInformation();
                        CanStartUpdate = true;
                    }, null);
                }
                catch (WaitingForSensorResponseException e)
                {
                    // When the sensor does not respond, starting is re-enabled and a
                    // not-responding message replaces the progress logger's current action, both
                    // on the UI thread.
                    sc.Post(d =>
                    {
                        CanStartUpdate = true;
                        FirmwareUpdateProgressLogger.CurrentAction = LocalizableStrings.Messages["WesaIsNotResponding"].ToString();
                    }, null);
                    _logger.LogError(e, e.Message);
                }
                catch (CalbevioException e)
                {
                    // Other CalbevioException failures re-enable starting and are logged, but put no
                    // message in the progress logger.
                    CanStartUpdate = true;
                    _logger.LogError(e, e.Message);
                }
                catch (Exception e)
                {
                    sc.Post(d =>
                    {
                        CanStartUpdate = true;
                        firmwareUpdateProgressViewModel?.Cancel();
                    }, null);
                    _logger.LogError(e, e.Message);
                }
                
            });
        }

        public void RefreshVersionInformation()
        {
            // Queries the bootloader communication directly. A null result leaves all four
            // displayed values unchanged, and the serial is never touched.
            BootloaderInformation bootloaderInformation = _calbevioDevice.BootLoaderCommunicationProvider
                .GetBootLoaderCommunication().ReadVersionInformation();
            if (bootloaderInformation == null)
            {
                return;
            }

            FirmwareVersion = bootloaderInformation.FirmwareVersion;
            BootloaderVersion = bootloaderInformation.BootloaderVersion;
            HardwareVersion = bootloaderInformation.HardwareVersion;
            StateOfSensor = bootloaderInformation.StateOfSensor;
        }

        /// <summary>
        /// With Conditional("DEBUG"), calls to this method are dropped from builds without the
        /// DEBUG symbol; failures only reach the console.
        /// </summary>
        [Conditional("DEBUG")]
        public void ReadBootState()
        {
            try
            {
                BootState = _calbevioDevice.BootLoaderCommunicationProvider.GetBootLoaderCommunication().GetBootState();
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Debug-only like ReadBootState, but an exception from sending boot start is not caught
        /// here.
        /// </summary>
        [Conditional("DEBUG")]
        public void SendBootStart()
        {
            _calbevioDevice.BootLoaderCommunicationProvider.GetBootLoaderCommunication().SendBootStart();
        }

        public override void OnEnter()
        {
            // Unlike the channel views, base.OnEnter is not called here; entering just clears
            // communication and copies the cached versions.
            Device.ClearCommunication();
            RefreshFirmwareInformation();
        }

        /// <summary>
        /// Implements IFirmwareUpdateLogger: updater messages go to the application log at info
        /// level.
        /// </summary>
        public void Log(string message)
        {
            _logger.LogInfo(message);
        }

        public override void Dispose()
        {
            // Only the read/write subscription made in the constructor is released.
            _eventAggregator.GetEvent<SwitchToReadWriteEvent>().Unsubscribe(SetReadOnlyMode);
        }

        public IEnumerable<byte> GetAssociatedAnalogInputChannels()
        {
            // The firmware page is tied to no analog input channel, so the list is empty.
            return new byte[0];
        }
    }
}
