/*
 * Scans one bus line for devices in programming mode. It checks the line text, connects a bus
 * through the selected interface and pings each of the 256 individual addresses on that line with
 * a short timeout. Each device that answers and reports programming mode as active is looked up in
 * the current project's installation, or is listed as an unknown placeholder. ScanLineCommand
 * toggles between starting and stopping. ScanLineWork owns the cancellation sources, the bus
 * lifetime and the publishing of results, while ScanLineAsync runs the loop over the addresses.
 * IsScanning, IsBusy and CurrentWork report progress to the view, and validation errors for
 * LineToScan are kept in Messages through IDataErrorInfo.
 */
using Cyteza.Falcon;
using Cyteza.Falcon.Sdk;
using Newtonsoft.Json;
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Event;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Resources;
using JaldeMex.Omega.UI.Services.Standalone;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;

using BusDevice = JaldeMex.Omega.UI.Diagnostics.Cyteza.Model.BusDevice;
namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice
{
    public class ProgModeIdentificationViewModel : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private readonly IInterfaceHelper _interfaceHelper;
        private readonly IInterfaceUIHelper _interfaceUIHelper;
        private readonly Installation installation;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private ICytezaHelper cytezaHelper;
        private IDevicesHelper devicesHelper;
        private IProductImageHelper productImageHelper;
        private ExceptionHelper exceptionHelper;

        public bool OpenedFromWizard { get; set; }

        /// <summary>
        /// Set by the caller and linked with the internal token in ScanLineWork, so either one
        /// stops the scan; if it is never set, the default token never cancels.
        /// </summary>
        public CancellationToken ExternalToken;
        /// <summary>
        /// Replaced with a new source at the start of every scan; ScanLineStop cancels only the
        /// most recent one.
        /// </summary>
        public CancellationTokenSource InternalTokenSource;
        private CancellationToken internalToken;

        private string lineToScan;
        public string LineToScan
        {
            get
            {
                return lineToScan;
            }
            set
            {
                lineToScan = value;
                OnPropertyChanged("LineToScan");
            }
        }

        private bool isScanning;
        public bool IsScanning
        {
            get
            {
                return isScanning;
            }
            set
            {
                isScanning = value;
                OnPropertyChanged("IsScanning");
            }
        }

        private bool isBusy;
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        private string currentWork;
        public string CurrentWork
        {
            get
            {
                return currentWork;
            }
            set
            {
                currentWork = value;
                OnPropertyChanged("CurrentWork");
            }
        }

        private ObservableCollection<BusDevice> devicesFound;
        public ObservableCollection<BusDevice> DevicesFound
        {
            get
            {
                return devicesFound;
            }
            set
            {
                devicesFound = value;
                OnPropertyChanged("DevicesFound");
            }
        }

        private ICommand scanLineCommand;
        public ICommand ScanLineCommand
        {
            get
            {
                // Created once on first access; its CanExecute is queried again when StopWork
                // calls CommandManager.InvalidateRequerySuggested.
                return scanLineCommand ?? (scanLineCommand = new DelegateCommand(ScanLineExecute, ScanLineCanExecute));
            }
        }

        public bool ScanLineCanExecute()
        {
            return cytezaHelper.IsValidLineAddress(LineToScan);
        }

        public void ScanLineExecute()
        {
            // One command serves as both start and stop, and IsScanning decides which one runs.
            if (IsScanning)
            {
                ScanLineStop();
            }
            else
            {
                ScanLineStart();
            }
        }

        public void ScanLineStart()
        {
            ScanLineWork();
        }

        private void ScanLineStop()
        {
            // Cancel only signals the token; the loop checks it once per address, so a ping or
            // read that is already running finishes before the scan stops.
            InternalTokenSource.Cancel();
        }

        /// <summary>
        /// Callers cannot await this async void method. Exceptions are handled inside it, and
        /// results arrive only through the event published in finally.
        /// </summary>
        public async void ScanLineWork()
        {

            // The collection is replaced rather than cleared, so any previous results, including
            // those passed to the constructor, are dropped at each new scan.
            DevicesFound = new ObservableCollection<BusDevice>();

            InternalTokenSource = new CancellationTokenSource();
            internalToken = InternalTokenSource.Token;
            // The linked source is cancelled as soon as either the internal token or ExternalToken
            // is cancelled.
            using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(internalToken, ExternalToken))
            {
                CytezaBus bus = null;
                try
                {

                    bus = null;
                    IsScanning = true;
                   
                    // If the user cancels interface selection, the method returns here, but
                    // finally still runs and publishes an empty result.
                    if (!GetOrInitializeInterface())
                    {
                        return;
                    }

                    bus = _interfaceHelper.GetBusFromInterface();
                    if (bus.ConnectionState != BusConnectionState.Connected)
                    {
                        // Connect is called only when the bus is not already connected.
                        bus.Connect();
                    }

                    IsScanning = true;
                    // Awaited inside the try block so that cancellation and errors rethrown by the
                    // loop reach the catch blocks below.
                    await ScanLineAsync(bus, linkedCts.Token);
                }
                catch (OperationCanceledException)
                {
                    //Connection canceled - normal behaviour no error reporting
                }
                catch (Exception e)
                {
                    logger.Error("ScanLineWork : " + e);
                    // Any failure other than cancellation is logged and handed to exceptionHelper;
                    // the finally block still runs afterwards.
                    exceptionHelper.HandleConnectionException(e);
                }
                finally
                {
                    // this has to be cleared in the finally block no matter what
                    StopWork();
                    // Busy state and the scanning flag are reset before the bus is disposed. The
                    // results are copied into a new list, so later changes to DevicesFound do not
                    // alter what was published.
                    IsScanning = false;
                    if (bus != null)
                    {
                        await bus.DisposeAsync();
                    }
                    // publish the result event
                    EventAggregator.Instance.Publish(new ToolResultEventMessage
                    {
                        Tool = DiagnosticToolType.IdentificationLine,
                        Results = new List<object>(devicesFound)
                    });
                }
            }
        }

        private async Task ScanLineAsync(CytezaBus bus, CancellationToken token)
        {
            StartWork(Resources_Diagnostics.statusScanningLine + " " + LineToScan);
            DisplayConnectionInterface busInterface = _interfaceHelper.SelectedInterface;
            // The device part of the address runs from 0 to 255, which gives 256 addresses per
            // line.
            for (int i = 0; i < 256; i++)
            {
                // Cancellation is checked only here, once per address. It returns normally instead
                // of throwing, so ScanLineWork does not enter its cancellation catch.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // display a message
                int p = 100 * i / 256;
                CurrentWork = string.Format("{0} {1} : {2}%", Resources_Diagnostics.statusScanningLine, LineToScan, p);

                // For example, LineToScan "1.1" and i = 5 give "1.1.5".
                string address = LineToScan + "." + i.ToString();
                logger.Info("ScanLineAsync : scanning " + address);
                // Skips the interface's own individual address, compared as text, so the interface
                // never pings itself.
                if (address == busInterface.IndividualAddress.ToString())
                {
                    continue;
                }

                try
                {
                    // Fetched once per address with CancellationToken.None, so cancelling the scan
                    // does not interrupt this call.
                    var network = await bus.GetNetworkAsync(CancellationToken.None);

                    // Ping the device
                    using (CancellationTokenSource CancellationTokenSource1 = new CancellationTokenSource())
                    {
                        // Setup a cancellation token to timeout on the ping request
                        CancellationTokenSource1.CancelAfter(250);

                        var result = false;
                        try
                        {
                            result = await network.PingIndividualAddressAsync((IndividualAddress)address, CancellationTokenSource1.Token);
                        }
                        catch (TaskCanceledException)
                        {
                            // time out, probably nobody there
                        }
                        
                        if (!result)
                        {
                            // continue pinging
                            continue;
                        }
                        else
                        {

                            // Opened only for a device that answered the ping, and disposed when
                            // the using block ends.
                            using (CytezaDevice device = await bus.OpenConnectionAsync((IndividualAddress)address))
                            {
                                // This fixed wait is not tied to the scan token, so a stop request
                                // takes effect only after it ends.
                                await Task.Delay(250);

                                // Devices that answer but are not in programming mode are skipped
                                // and are not added to the results.
                                if (await cytezaHelper.GetFalconProgrammingModeAsync(device) == ProgrammingMode.Active)
                                {

                                    // The serial number and DeviceDescriptor0 are passed together
                                    // with the address to match the device against the
                                    // installation.
                                    byte[] serialNumber = await cytezaHelper.GetFalconSerialNumberAsync(device);

                                    // check the device in the installation   
                                    BusDevice foundDevice = devicesHelper.GetInstallationDevice(installation, address, device.DeviceDescriptor0, serialNumber, true);
                                
                                    // still necessary to create an unknown device if nothing was found
                                    if (foundDevice == null)
                                    {
                                        // A placeholder with the default image and IsUnknown set,
                                        // so unmatched devices still appear in the results.
                                        foundDevice = new BusDevice();
                                        foundDevice.Name = Resources_Diagnostics.txtUnknownDeviceName;
                                        foundDevice.Address = address;
                                        foundDevice.Label = Resources_Diagnostics.txtUnknownDeviceDescription;
                                        foundDevice.Icon = productImageHelper.GetDefaultImage(false);
                                        foundDevice.IsUnknown = true;
                                    }

                                    // add it to our list
                                    DevicesFound.Add(foundDevice);
                                    OnPropertyChanged("DevicesFound");

                                  
                                    // do NOT return, we want to be thorough
                                }
                            }
                        }
                        
                    }
                }
                catch (Exception e)
                {
                    // A failure at any single address is logged and rethrown, which ends the whole
                    // scan; ScanLineWork's catch blocks then handle it.
                    logger.Error("ScanLineAsync : " + e);
                    throw;
                }
            }
        }

        /// <summary>
        /// All services except devicesHelper are resolved through DIHelper. The installation is
        /// read once here from the current project. previousDevices is copied into DevicesFound,
        /// and null gives an empty collection.
        /// </summary>
        public ProgModeIdentificationViewModel(string line, List<BusDevice> previousDevices, IDevicesHelper devicesHelper)
        {
            this.devicesHelper = devicesHelper;

            _interfaceHelper = DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper;
            _interfaceUIHelper = DIHelper.GetRequiredService<IInterfaceUIHelper>() as IInterfaceUIHelper;
            cytezaHelper = DIHelper.GetRequiredService<ICytezaHelper>() as ICytezaHelper;
            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            exceptionHelper = new ExceptionHelper();

            Messages = new Dictionary<string, string>();
            installation = ProjectManagerService.CurrentProject.Installation;

            // initialize the model
            IsScanning = false;
            LineToScan = line;
            if(previousDevices != null ) DevicesFound = new ObservableCollection<BusDevice>(previousDevices);
            else DevicesFound = new ObservableCollection<BusDevice>();
        }

        /// <summary>
        /// Paired with StopWork; together they drive IsBusy and the status text.
        /// </summary>
        private void StartWork(string msg)
        {
            IsBusy = true;
            CurrentWork = msg;
        }

        private void StopWork()
        {
            IsBusy = false;
            CurrentWork = string.Empty;
            // to refresh the buttons
            CommandManager.InvalidateRequerySuggested();
        }

        public void CleanOnBack()
        {
            DevicesFound = new ObservableCollection<BusDevice>();
            IsScanning = false;
        }

        public List<BusDevice> GetFoundDevices()
        {
            // Returns null rather than an empty list when nothing was found, so callers must check
            // for null.
            if(!DevicesFound.Any())
            {
                return null;
            }
            return new List<BusDevice>(DevicesFound);
        }

        #region IDataErrorInfo

        /// <summary>
        /// Only LineToScan is validated. Each read also updates Messages as a side effect, and
        /// every other column returns an empty string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;

                if (columnName == "LineToScan")
                {
                    if (!cytezaHelper.IsValidLineAddress(LineToScan))
                    {
                        result = Resources_Diagnostics.txtErrorScanLine;
                        AddErrorMessage(columnName, result);
                    }
                    else
                    {
                        RemoveErrorMessage(columnName);
                    }

                }

                return result;
            }
        }

        public string Error
        {
            get;
        }

        public Dictionary<string, string> Messages { get; }

        /// <summary>
        /// Because only LineToScan is validated, Messages holds at most one entry, and this returns
        /// that entry's text.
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

        private void AddErrorMessage(string field, string error)
        {
            // If the field already has a message, the first one is kept, but both change
            // notifications are still raised.
            if (!Messages.ContainsKey(field))
            {
                Messages.Add(field, error);
            }
            
            OnPropertyChanged("Messages");
            OnPropertyChanged("Message");
        }

        private void RemoveErrorMessage(string field)
        {
            if (Messages.ContainsKey(field))
            {
                Messages.Remove(field);
            }
            OnPropertyChanged("Messages");
            OnPropertyChanged("Message");
        }

        #endregion

        /// <summary>
        /// Every call first kills ETS processes. SelectedInterface is then read a second time and
        /// the selection modal is shown; the method returns false only when the modal returns
        /// Cancel, and any other result continues the scan.
        /// </summary>
        private bool GetOrInitializeInterface()
        {
            DisplayConnectionInterface currentInterface = _interfaceHelper.SelectedInterface;

            //We need to kill all the ETS SDK process as it can be running from another SDK process without project management
            EtsManager.Instance.KillAllETSProcesses();

            if (currentInterface == null)
            {
                // open the selection dialog
                StartWork(Resources_Diagnostics.statusInterfacesConnected);
                DisplayConnectionInterface selectedInterface = _interfaceHelper.SelectedInterface;
                StopWork();
                if (selectedInterface == null)
                {
                    if (_interfaceUIHelper.ShowInterfaceSelectionModal() == DialogButtonResult.ButtonCancel) return false;
                }
            }
            return true;
        }
    }
}
