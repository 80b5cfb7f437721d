/*
 * View model for checking one device address on the bus. The check command makes sure a bus
 * interface is selected and the ETS background application is running, then waits for the ETS
 * runtime network. It then pings the address for its mask and reads the serial number. The
 * answering device goes into FakeList when the installation knows it, or into UnkList as an
 * unknown placeholder, and finally its programming mode is read. The mask kept from the last check
 * is reused by the programming-mode and blink commands. StartWork/StopWork drive IsBusy, which
 * gates all four commands through AddressCanExecute. The indexer validates the address and keeps
 * its error in Messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.UI.Services.Standalone;

using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Resources;
using Welsaria.Omega.Core.Configuration.Ets;
using Welsaria.Omega.Core.Model;

using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Controls;
using System.Diagnostics;
using Cyteza.Falcon;
using System.Windows.Controls;
using NLog;


using BusDevice = JaldeMex.Omega.UI.Diagnostics.Cyteza.Model.BusDevice;
namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice
{
    public class IndividualAddressCheckViewModel : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private readonly IInterfaceHelper _interfaceHelper;
        private readonly IInterfaceUIHelper _interfaceUIHelper;

        private readonly Installation installation;
        private readonly IEtsRuntimeNetwork etsNetwork;

        /// <summary>
        /// Set by the caller; a default token never cancels. It cancels the ETS launch task, makes
        /// the availability wait kill ETS processes, and ends the blink loop's delay.
        /// </summary>
        public CancellationToken ExternalToken;


        private string individualAddToScan;
        /// <summary>
        /// Any new value clears DeviceFound, so a result is never shown against a different
        /// address; assigning the same value does nothing.
        /// </summary>
        public string IndividualAddToScan
        {
            get { return individualAddToScan; }
            set
            {
                if (individualAddToScan != value)
                {
                    individualAddToScan = value;
                    DeviceFound = false;
                    OnPropertyChanged(nameof(IndividualAddToScan));
                }
            }
        }

        private bool deviceProgMode;
        public bool DeviceProgMode
        {
            get { return deviceProgMode; }
            set
            {
                deviceProgMode = value;
                OnPropertyChanged(nameof(DeviceProgMode));
            }
        }


        private bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        private bool isBlinking;
        public bool IsBlinking
        {
            get { return isBlinking; }
            set
            {
                isBlinking = value;
                OnPropertyChanged(nameof(IsBlinking));
            }
        }


        private string currentWork;
        public string CurrentWork
        {
            get { return currentWork; }
            set
            {
                currentWork = value;
                OnPropertyChanged(nameof(CurrentWork));
            }
        }

        /// <summary>
        /// Holds the device matched with the installation. UnkList holds the unknown placeholder,
        /// and GetFoundDevice prefers this list when both have entries.
        /// </summary>
        private ObservableCollection<BusDevice> fakeList;
        public ObservableCollection<BusDevice> FakeList
        {
            get { return fakeList; }
            set
            {
                fakeList = value;
                OnPropertyChanged(nameof(FakeList));
            }
        }

        private ObservableCollection<BusDevice> unkList;
        public ObservableCollection<BusDevice> UnkList
        {
            get { return unkList; }
            set
            {
                unkList = value;
                OnPropertyChanged(nameof(UnkList));
            }
        }

        private bool deviceFound;
        public bool DeviceFound
        {
            get { return deviceFound; }
            set
            {
                deviceFound = value;
                OnPropertyChanged(nameof(DeviceFound));
            }
        }

        private string deviceNotFoundMsg;
        public string DeviceNotFoundMsg
        {
            get { return deviceNotFoundMsg; }
            set
            {
                deviceNotFoundMsg = value;
                OnPropertyChanged(nameof(DeviceNotFoundMsg));
            }
        }

        /// <summary>
        /// Mask returned by the ping; 0 means no answer. It is reset to 0 before each check and
        /// passed to every programming-mode call.
        /// </summary>
        private ushort deviceMask;

        private ICommand checkAddressCommand;
        /// <summary>
        /// All four commands share AddressCanExecute, so they are disabled while IsBusy is set or
        /// when the typed address is invalid; each is created once on first access.
        /// </summary>
        public ICommand CheckAddressCommand => checkAddressCommand ?? (checkAddressCommand = new DelegateCommand(CheckAddressExecute, AddressCanExecute));

        private ICommand blinkCommand;
        public ICommand BlinkCommand => blinkCommand ?? (blinkCommand = new DelegateCommand(BlinkExecute, AddressCanExecute));

        private ICommand progOnCommand;
        public ICommand ProgOnCommand => progOnCommand ?? (progOnCommand = new DelegateCommand(ProgOnExecute, AddressCanExecute));

        private ICommand progOffCommand;
        public ICommand ProgOffCommand => progOffCommand ?? (progOffCommand = new DelegateCommand(ProgOffExecute, AddressCanExecute));

        private ICytezaHelper cytezaHelper;
        private IDevicesHelper devicesHelper;
        private IProductImageHelper productImageHelper;
        private IDialogService dialogService;
        private ExceptionHelper exceptionHelper;

        private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Restores the screen from a previously found device: one with an empty ParentName is
        /// shown as unknown, otherwise as matched. In that case the other list is left null, which
        /// GetFoundDevice tolerates through its null-conditional checks.
        /// </summary>
        public IndividualAddressCheckViewModel(string ia, BusDevice previousDevice, IDevicesHelper devicesHelper)
        {
            this.devicesHelper = devicesHelper;
            _interfaceHelper = DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper;
            _interfaceUIHelper = DIHelper.GetRequiredService<IInterfaceUIHelper>() as IInterfaceUIHelper;
            cytezaHelper = DIHelper.GetRequiredService<ICytezaHelper>() as ICytezaHelper;
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            exceptionHelper = new ExceptionHelper();
            installation = ProjectManagerService.CurrentProject.Installation;
            Messages = new Dictionary<string, string>();
            // Must precede DeviceFound, because this setter clears DeviceFound and would otherwise
            // wipe the restored result.
            IndividualAddToScan = ia;
            DeviceFound = previousDevice != null;
            DeviceNotFoundMsg = string.Empty;
            DeviceProgMode = previousDevice?.InProgMode ?? false;
            if (previousDevice != null)
            {
                if (string.IsNullOrEmpty(previousDevice.ParentName))
                {
                    UnkList = new ObservableCollection<BusDevice>()
                    {
                        previousDevice
                    };
                }
                else
                {
                    FakeList = new ObservableCollection<BusDevice>()
                    {
                        previousDevice
                    };
                }
            }
            else
            {
                UnkList = new ObservableCollection<BusDevice>();
                FakeList = new ObservableCollection<BusDevice>();
            }

            EtsServiceFactory.SetEtsProject(null);
            // Created once; the ping, serial-number and programming-mode calls all go through this
            // same network object.
            etsNetwork = EtsRuntimeNetworkFactory.Create();
        }


        /// <summary>
        /// Setting IsBusy disables every command through AddressCanExecute until StopWork runs.
        /// </summary>
        private void StartWork(string msg)
        {
            IsBusy = true;
            CurrentWork = msg;
        }

        /// <summary>
        /// The requery is needed because IsBusy changes after asynchronous work, which WPF does not
        /// notice by itself; without it, buttons could stay disabled until the next user input.
        /// </summary>
        private void StopWork()
        {
            IsBusy = false;
            CurrentWork = string.Empty;
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Assigning the default address also clears DeviceFound through its setter.
        /// </summary>
        public void CleanOnBack()
        {
            DeviceFound = false;
            UnkList = new ObservableCollection<BusDevice>();
            FakeList = new ObservableCollection<BusDevice>();
            IndividualAddToScan = "1.1.1";
            DeviceNotFoundMsg = string.Empty;

        }

        /// <summary>
        /// Returns null unless a device was found. Checking FakeList last makes a matched device
        /// win over an unknown one. The current programming-mode flag is written onto the returned
        /// object itself.
        /// </summary>
        public BusDevice GetFoundDevice()
        {
            if (!DeviceFound)
            {
                return null;
            }

            BusDevice found = null;
            if (unkList?.Count > 0)
            {
                found = unkList.First();
            }

            if (fakeList?.Count > 0)
            {
                found = fakeList.First();
            }

            if (found != null)
            {
                found.InProgMode = DeviceProgMode;
            }

            return found;
        }


        /// <summary>
        /// Returns false only when the user cancels the interface selection dialog; otherwise true.
        /// The interface is read again after the dialog, in case one was chosen there. Whether
        /// SetIndividualAddress changed the address is passed on to the ETS launch. If ETS is
        /// already running, nothing is launched. The launch runs on the thread pool under
        /// ExternalToken, so a cancelled token surfaces as an exception in CheckAddressWork's
        /// catch.
        /// </summary>
        private async Task<bool> GetOrInitializeInterface()
        {
            // Check status of interface and install individual address if necessary
            var busInterface = _interfaceHelper.SelectedInterface;
            bool individualAddressWasChanged = false;

            if (busInterface == null)
            {
                StartWork(Resources_Diagnostics.statusInterfacesConnected);

                busInterface = _interfaceHelper.SelectedInterface;
                StopWork();

                if (busInterface == null)
                {
                    var result = _interfaceUIHelper.ShowInterfaceSelectionModal();
                    if (result == DialogButtonResult.Cancel)
                        return false;
                }

                // Retry after interface selection
                busInterface = _interfaceHelper.SelectedInterface;
            }

            if (busInterface != null)
            {
                individualAddressWasChanged = busInterface.SetIndividualAddress();
            }

            // Launch ETS Application
            if (EtsManager.Instance.IsEtsRunning())
            {
                return true;
            }

            StartWork(Resources_Diagnostics.statusLaunchEts);
            await Task.Run(() =>
            {
                EtsManager.LaunchEtsBackgroundApplication(
                    busInterface,
                    individualAddressWasChanged
                );
            }, ExternalToken);

            StopWork();
            return true;
        }



        /// <summary>
        /// Returns false when ETS never becomes available, when the token is cancelled, or when the
        /// ping gets no answer; true once a device has been placed in one of the lists.
        /// </summary>
        private async Task<bool> GetDeviceByAddress()
        {
            StartWork(Resources_Diagnostics.statusWaitForEts);

            bool status = await etsNetwork.IsAvailableAsync();
            Stopwatch timeout = new Stopwatch(); // time limit : 30 seconds
            timeout.Start();
            while (!status)
            {
                status = await etsNetwork.IsAvailableAsync();
                if (ExternalToken.IsCancellationRequested)
                {
                    // Cancellation while waiting kills all ETS processes before returning.
                    EtsManager.Instance.KillAllETSProcesses();
                    return false;
                }
                // This compares the total elapsed seconds; when it trips, the user sees the
                // not-available dialog and the check stops.
                if (timeout.Elapsed.TotalSeconds > 30)
                {
                    dialogService.ShowDialog(Resources_Diagnostics.txtEtsNotAvailable,
                                             true,
                                             Resources_Diagnostics.titleEtsNoAvailable,
                                             DialogServiceButtons.OkCancel,
                                             DialogServiceIcon.Exclamation,
                                             "", "", null, true);
                    return false;
                }
            }

            StartWork(Resources_Diagnostics.statusCheckingIndividualAddress);
            // The stored mask and DeviceFound come from the same value. Example: no reply from
            // 1.1.5 gives mask 0, so DeviceFound is false, the message is formatted with "1.1.5",
            // and false is returned, so the programming mode is not read.
            deviceMask = await cytezaHelper.PingAndGetMaskAsync(IndividualAddToScan, etsNetwork);

            // 1st mask -> we check if the address exists and find the associated device type
            DeviceFound = (deviceMask > 0);
            DeviceNotFoundMsg = (deviceMask > 0) ? string.Empty : string.Format(Resources_Diagnostics.txtIndividualAddNotFound, IndividualAddToScan);
            if (deviceMask == 0)
            {
                return false;
            }

            // Get the serial number
            byte[] serialNb = await cytezaHelper.GetSerialNumber(IndividualAddToScan, etsNetwork);

            // Matches the device against the installation by address, mask and serial number. Both
            // lists are replaced with new collections, not edited, so the property setters raise
            // change notifications and the bindings refresh.
            var installationDevice = devicesHelper.GetInstallationDevice(installation, IndividualAddToScan, deviceMask, serialNb, true);
            if (installationDevice != null)
            {
                FakeList = new ObservableCollection<BusDevice>()
                {
                    installationDevice
                };

                UnkList = new ObservableCollection<BusDevice>();
            }
            else
            {
                var unknownDevice = new BusDevice()
                {
                    Name = Resources_Diagnostics.txtUnknownDeviceName,
                    Address = IndividualAddToScan,
                    Label = Resources_Diagnostics.txtUnknownDeviceDescription,
                    Icon = productImageHelper.GetDefaultImage(false),
                    IsUnknown = true
                };

                UnkList = new ObservableCollection<BusDevice>()
                {
                    unknownDevice
                };
                FakeList = new ObservableCollection<BusDevice>();

            }


            return true;

        }


        /// <summary>
        /// Only ProgrammingMode.On gives true; any other value gives false. It does not call
        /// StopWork; the caller's finally block clears the busy state.
        /// </summary>
        private async Task UpdateProgrammingMode()
        {
            StartWork(Resources_Diagnostics.statusUpdatingProgMode);
            var mode = await cytezaHelper.GetProgrammingMode(IndividualAddToScan, deviceMask, etsNetwork);
            DeviceProgMode = (mode == ProgrammingMode.On);

        }

        /// <summary>
        /// Being async void, it cannot pass exceptions to the command, so every failure is caught
        /// and shown here. The finally block clears IsBusy on every path, including the early
        /// return. Only an exception whose exact type is InvalidOperationException, not a derived
        /// type, kills the ETS processes.
        /// </summary>
        private async void CheckAddressWork()
        {
            try
            {
                bool isInterfaceReady = await GetOrInitializeInterface();
                if (!isInterfaceReady)
                {
                    return;
                }

                var device = await GetDeviceByAddress();
                if (device)
                {
                    await UpdateProgrammingMode();
                }
            }
            catch (Exception ex)
            {

                var errorMessage = string.Format(Resources_Diagnostics.errMsgError, ex.Message);
                logger.Error("Validation CheckAddressWork : " + ex.Message);
                dialogService.ShowDialog(errorMessage,
                                         true,
                                         Resources_Diagnostics.errTitleError,
                                         DialogServiceButtons.OkCancel,
                                         DialogServiceIcon.Error,
                                         "", "", null, true);

                if (ex.GetType() == typeof(InvalidOperationException))
                {
                    // ETS not available
                    EtsManager.Instance.KillAllETSProcesses();
                }

                return;
            }
            finally
            {
                StopWork();
            }
        }

        /// <summary>
        /// Clearing IsBlinking stops a running blink loop at its next check. The previous result
        /// and mask are cleared before the new check begins.
        /// </summary>
        private void CheckAddressExecute()
        {
            IsBlinking = false;
            DeviceNotFoundMsg = string.Empty;
            DeviceFound = false;
            DeviceProgMode = false;
            deviceMask = 0;
            CheckAddressWork();
        }


        /// <summary>
        /// DeviceProgMode becomes true only after the send completes; on failure it keeps its
        /// previous value. The send uses the mask stored by the last check.
        /// </summary>
        private async void ProgOnWork()
        {
            try
            {
                StartWork(Resources_Diagnostics.statusSendingProgModeOn);
                await cytezaHelper.SetProgrammingMode(IndividualAddToScan, ProgrammingMode.On, deviceMask, etsNetwork);
                DeviceProgMode = true;
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(Resources_Diagnostics.errMsgError, ex.Message);
                logger.Error("Validation ProgOnWork : " + ex.Message);
                dialogService.ShowDialog(errorMessage,
                                         true,
                                         Resources_Diagnostics.errTitleError,
                                         DialogServiceButtons.OkCancel,
                                         DialogServiceIcon.Exclamation,
                                         "", "", null, true);

                return;
            }
            finally
            {
                StopWork();
            }
        }


        /// <summary>
        /// Mirrors ProgOnWork, with DeviceProgMode set to false only after a successful send.
        /// </summary>
        private async void ProgOffWork()
        {
            try
            {
                StartWork(Resources_Diagnostics.statusSendingProgModeOff);
                await cytezaHelper.SetProgrammingMode(IndividualAddToScan, ProgrammingMode.Off, deviceMask, etsNetwork);
                DeviceProgMode = false;
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(Resources_Diagnostics.errMsgError, ex.Message);
                logger.Error("Validation ProgOffWork : " + ex.Message);
                dialogService.ShowDialog(errorMessage,
                                         true,
                                         Resources_Diagnostics.errTitleError,
                                         DialogServiceButtons.OkCancel,
                                         DialogServiceIcon.Error,
                                         "", "", null, true);

                return;
            }
            finally
            {
                StopWork();
            }
        }

        /// <summary>
        /// Blinks the device by flipping its programming mode about once a second until IsBlinking
        /// is cleared or the token is cancelled. Example: DeviceProgMode false sends On and flips
        /// the flag to true, then the next round sends Off. IsBusy is not set, so the other
        /// commands stay enabled while it runs.
        /// </summary>
        private async void BlinkWork()
        {
            int currentValue = -1;
            IsBlinking = true;
            while (true)
            {
                try
                {
                    if (ExternalToken.IsCancellationRequested || !IsBlinking)
                    {
                        IsBlinking = false;
                        break;
                    }
                    var progMode = (DeviceProgMode) ? ProgrammingMode.Off : ProgrammingMode.On;
                    // currentValue starts at -1; each round passes in the value returned by the
                    // previous call and keeps the new one.
                    currentValue = await cytezaHelper.SetProgrammingMode(IndividualAddToScan, progMode, deviceMask, etsNetwork, currentValue);

                    DeviceProgMode = !DeviceProgMode;
                    await Task.Delay(1000, ExternalToken);
                }
                catch (TaskCanceledException)
                {
                }
                catch (Exception ex)
                {
                    // Any other failure is handed to the exception helper and ends blinking.
                    exceptionHelper.HandleConnectionException(ex);
                    IsBlinking = false;
                    break;
                }
            }
        }


        /// <summary>
        /// Acts as a toggle: a press while blinking only clears the flag, and the loop stops at its
        /// next check, up to one delay later.
        /// </summary>
        private void BlinkExecute()
        {
            if (IsBlinking)
            {
                IsBlinking = false;
            }
            else
            {
                BlinkWork();
            }

        }

        private void ProgOnExecute()
        {
            ProgOnWork();
        }

        private void ProgOffExecute()
        {
            ProgOffWork();
        }

        private bool AddressCanExecute()
        {
            return !IsBusy && cytezaHelper.IsValidIndividualAddress(IndividualAddToScan);
        }


        /// <summary>
        /// Called by WPF binding validation for each bound property; only IndividualAddToScan is
        /// checked. Besides returning the message, it updates Messages so that Message reflects the
        /// current error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string message = string.Empty;
                if (columnName == nameof(IndividualAddToScan))
                {
                    if (!cytezaHelper.IsValidIndividualAddress(IndividualAddToScan))
                    {
                        message = Resources_Diagnostics.txtErrorAddressFormat;
                        AddErrorMessage(nameof(IndividualAddToScan), message);
                    }
                    else
                    {
                        RemoveErrorMessage(nameof(IndividualAddToScan));
                    }
                }
                return message;
            }
        }

        public string Error { get; }

        public Dictionary<string, string> Messages { get; }

        /// <summary>
        /// Messages only ever holds the IndividualAddToScan key, so this is either that format
        /// error or empty.
        /// </summary>
        public string Message
        {
            get
            {
                if (Messages != null && Messages.Any())
                {
                    return Messages.FirstOrDefault().Value;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// An existing entry for the field is kept and not replaced. Notifications are raised
        /// either way.
        /// </summary>
        private void AddErrorMessage(string field, string error)
        {
            if (!Messages.ContainsKey(field))
            {
                Messages.Add(field, error);
            }

            OnPropertyChanged(nameof(Messages));
            OnPropertyChanged(nameof(Message));
        }

        private void RemoveErrorMessage(string field)
        {
            if (Messages.ContainsKey(field))
            {
                Messages.Remove(field);
            }

            OnPropertyChanged(nameof(Messages));
            OnPropertyChanged(nameof(Message));
        }
    }
}
