/*
 * Keeps a live, saveable log of bus group traffic as BusMessage rows. StartScanBusWork resets the
 * per-session caches, makes sure an interface is selected, takes the bus from the interface helper
 * and subscribes to its connection-state and group-message events. StopScanExecute, also reached
 * through LeaveView, logs a stop row, unsubscribes and drops the bus. Each group message is
 * matched to a sender device, named by its destination through a per-session cache, and its value
 * is turned into text by GetMessageType. In wizard mode the log starts empty and newly seen
 * senders are published as an event. The log is loaded from a project blob at construction and
 * written back by SaveCurrentData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using Cyteza.Falcon;
using Cyteza.Falcon.Sdk;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Event;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Resources;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.DPT;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusMessages.Model;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.ProjectManagement.UiState;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using JaldeMex.Omega.UI.Services.Standalone;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusMessages
{
    public class ScanBusMessagesViewModel : NotifyPropertyChangedBase
    {
        #region Properties

        private readonly IInterfaceHelper _interfaceHelper;
        private readonly IInterfaceUIHelper _interfaceUIHelper;
        /// <summary>
        /// Taken from the current project at construction; used for installation device lookups and
        /// as the owner of the saved log blob.
        /// </summary>
        private readonly Welsaria.Omega.Core.Model.Installation installation;

        /// <summary>
        /// Senders collected during a session; recreated on every start. It is searched before the
        /// installation, but devices are only added to it in wizard mode.
        /// </summary>
        private List<BusDevice> foundDevices;
        /// <summary>
        /// Pairs the datapoint id of a matched group address, which is passed on as the code for
        /// value translation, with the display text built for the destination column.
        /// </summary>
        private class DestinationDescription
        {
            public string ConnectionCode { get; set; }
            public string DestinationName { get; set; }
            public DestinationDescription(string connectionCode, string destinationName)
            { this.ConnectionCode = connectionCode; this.DestinationName = destinationName; }
        }
        /// <summary>
        /// Cache keyed by the destination address string, recreated on every start. An entry is
        /// only added after a match in a device's group addresses, so an address with no match is
        /// searched again on every message.
        /// </summary>
        private IDictionary<string, DestinationDescription> foundConnectionCodes;

        /// <summary>
        /// When true, starting a scan clears the log, and each newly seen sender is added to
        /// foundDevices and published.
        /// </summary>
        public bool OpenedFromWizard { get; set; }

        private ObservableCollection<BusMessage> scanBusMessages;
        /// <summary>
        /// Non-null only between a successful StartScanBusWork and StopScanExecute.
        /// </summary>
        private CytezaBus bus;

        public ObservableCollection<BusMessage> ScanBusMessages
        {
            get { return scanBusMessages; }
            set
            {
                scanBusMessages = value;
                OnPropertyChanged(@"ScanBusMessages");
            }
        }

        private bool isScanning;

        public bool IsScanning
        {
            get { return isScanning; }
            set
            {
                isScanning = value;
                OnPropertyChanged(@"IsScanning");
            }
        }

        private bool isBusy;

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged(@"IsBusy");
            }
        }

        private string currentWork;

        public string CurrentWork
        {
            get { return currentWork; }
            set
            {
                currentWork = value;
                OnPropertyChanged(@"CurrentWork");
            }
        }

        private ICommand startScanCommand;

        public ICommand StartScanCommand
        {
            // Created on first access and then reused, so bindings always get the same command
            // instance.
            get { return startScanCommand ?? (startScanCommand = new DelegateCommand(StartScanExecute, StartScanCanExecute)); }
        }

        private ICommand stopScanCommand;

        public ICommand StopScanCommand
        {
            get { return stopScanCommand ?? (stopScanCommand = new DelegateCommand(StopScanExecute, StopScanCanExecute)); }
        }

        private ICommand cleanMessagesCommand;

        public ICommand CleanMessagesCommand
        {
            get { return cleanMessagesCommand ?? (cleanMessagesCommand = new DelegateCommand(CleanMessagesExecute, CleanMessagesCanExecute)); }
        }

        private IDevicesHelper devicesHelper;
        private IProductImageHelper productImageHelper;
        private IDialogService dialogService;

        private ExceptionHelper exceptionHelper;
        #endregion

        #region Constructor
        public ScanBusMessagesViewModel(IDevicesHelper devicesHelper)
        {
            this.devicesHelper = devicesHelper;
            this._interfaceHelper = DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper;
            this._interfaceUIHelper = DIHelper.GetRequiredService<IInterfaceUIHelper>() as IInterfaceUIHelper;
            this.productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            this.exceptionHelper = new ExceptionHelper();
            this.installation = ProjectManagerService.CurrentProject.Installation;
            // No saved blob gives an empty log; otherwise the saved rows are copied into a new
            // observable collection.
            var data = LoadPreviousData();
            ScanBusMessages = data != null ? new ObservableCollection<BusMessage>(data.Messages) : new ObservableCollection<BusMessage>();
        }
        #endregion

        #region Commands

        /// <summary>
        /// Setting IsBusy disables Start through StartScanCanExecute until StopWork runs.
        /// </summary>
        private void StartWork(string msg)
        {
            IsBusy = true;
            this.CurrentWork = msg;            
        }

        private void StopWork()
        {
            IsBusy = false;
            this.CurrentWork = string.Empty;
            // Makes WPF re-query CanExecute, so the command buttons reflect the new IsBusy and
            // IsScanning values.
            CommandManager.InvalidateRequerySuggested();
        }

        public bool StartScanCanExecute()
        {
            // Start is allowed only when no session is running and no work is in progress.
            return !isScanning && !isBusy;
        }

        private void StartScanExecute()
        {
            StartScanBusWork();
        }

        public void LeaveView()
        {
            // Nothing to stop, so no stop row is logged when leaving an idle view.
            if (!isScanning)
                return;

            StopScanExecute();
        }

        private bool StopScanCanExecute()
        {
            return isScanning;
        }

        private void StopScanExecute()
        {
            // The time is shown as the culture's short date plus a 24-hour time with milliseconds;
            // at 2:05:09.123 PM the time part reads "14:05:09.123".
            DateTime now = DateTime.Now;

            BusMessage message = new BusMessage
            {
                ReceivedTime = $"{now:d} {now:HH:mm:ss.fff}",
                Service = Resources_Diagnostics.txtStop,
                Info = Resources_Diagnostics.txtStoppedListening
            };

            // The stop row is logged before the bus is released, whether or not a bus is present.
            this.ScanBusMessages.AddOnUi(message);

            if (this.bus != null)
            {
                this.bus.Dispose();
                // Removing both handlers means this instance gets no further rows from that bus
                // object.
                this.bus.ConnectionStateChanged -= Bus_ConnectionStateChanged;
                this.bus.GroupMessageReceived -= Bus_GroupMessageReceived;
                // A null bus marks that no session is open, so a later stop skips this block.
                this.bus = null;
            }

            // Re-enables Start and disables Stop once CanExecute is re-queried.
            this.IsScanning = false;
        }

        private bool CleanMessagesCanExecute()
        {
            // Clean is offered only when the log has at least one row.
            return this.ScanBusMessages != null && this.ScanBusMessages.Any();
        }

        private void CleanMessagesExecute()
        {
            var result = this.dialogService.ShowDialog(
                Resources_Diagnostics.msgCleanMessagesList,
                true,
                Resources_Diagnostics.titleCleanList);

            // Only an explicit Yes clears the log; the cleared state reaches the project only when
            // SaveCurrentData is called.
            if (result == UserInputResult.Yes)
            {
                ScanBusMessages.Clear();
            }
        }
        #endregion

        #region Event handling

        /// <summary>
        /// Builds one log row per group event: sender device, destination name, decoded value and
        /// event type, then appends it to the log.
        /// </summary>
        private void Bus_GroupMessageReceived(object sender, GroupEventArgs e)
        {
            DateTime now = DateTime.Now;

            BusMessage message = new BusMessage()
            {
                ReceivedTime =$"{now:d} {now:HH:mm:ss.fff}",
                Service = Resources_Diagnostics.txtFromBus,
                Priority = e.MessagePriority.ToString()
            };

            string sourceAddress = e.SourceAddress.ToString();
            message.SourceAddress = sourceAddress;

            string destinationAddress = e.DestinationAddress.ToString();
            message.DestinationAddress = destinationAddress;

            // Sender lookup order: the session list, then the installation, then an unknown
            // placeholder.
            BusDevice device = foundDevices.FirstOrDefault(d => d.Address == sourceAddress);
            if (device == null)
                device = devicesHelper.GetInstallationDevice(installation, sourceAddress);
            DestinationDescription destinationDescription = null;
            // An unknown sender gets a placeholder device and no destination lookup, so its
            // destination name is empty and its value is decoded without a connection code.
            if (device == null)
            {
                device = new BusDevice
                {
                    Name = Resources_Diagnostics.txtUnknownDeviceName,
                    Address = sourceAddress,
                    Label = Resources_Diagnostics.txtUnknownDeviceDescription,
                    Icon = productImageHelper.GetDefaultImage(false, ImageSize.XS, false),
                    IsUnknown = true
                };
            }
            else if (!string.IsNullOrEmpty(destinationAddress))
            {
                try
                {
                    // A cache hit skips the scan of the device's group addresses below.
                    foundConnectionCodes.TryGetValue(destinationAddress, out destinationDescription);
                }
                catch
                {

                }
                // Only runs on a cache miss and only when the device has an installation device
                // behind it.
                if (destinationDescription == null && device.CoreDevice != null)
                {
                    foreach (var ga in device.CoreDevice.GetGroupAddresses(false))
                    {
                        // The group address is formatted by GaToString and compared as a string
                        // with the bus's text form of the destination.
                        string destinationValue = Welsaria.Omega.Core.Design.Strings.GaToString(ga.Address);
                        if (!string.IsNullOrEmpty(destinationValue) && destinationValue.Equals(destinationAddress))
                        {
                            string datapointName = ga.DatapointId;
                            device.CoreDevice.GetFunctions();
                            // The name joins device name, function name and datapoint id with '/',
                            // skipping empty parts, then adds " - " and the group address; with
                            // device "D1", function "F" and no datapoint id it becomes "D1/F - "
                            // plus the address.
                            StringBuilder sbDestinationName = new StringBuilder("");
                            if (!string.IsNullOrEmpty(device.Name))
                            {
                                sbDestinationName.Append(device.Name);
                            }
                            if (!string.IsNullOrEmpty(ga.Function.Name))
                            {
                                if (sbDestinationName.Length > 0)
                                {
                                    sbDestinationName.Append('/');
                                }
                                sbDestinationName.Append(ga.Function.Name);
                            }
                            if (!string.IsNullOrEmpty(datapointName))
                            {
                                if (sbDestinationName.Length > 0)
                                {
                                    sbDestinationName.Append('/');
                                }
                                sbDestinationName.Append(datapointName);
                            }
                            sbDestinationName.Append(" - ");
                            sbDestinationName.Append(ga.Address);
                            destinationDescription = new DestinationDescription(datapointName, sbDestinationName.ToString());
                            // Cached so later messages to the same destination skip the scan.
                            foundConnectionCodes.Add(destinationAddress, destinationDescription);
                            // The first matching group address wins.
                            break;
                        }
                    }
                }
            }

            // Each sender not yet in the list is added once, and the whole list is published as a
            // new List, so receivers get a copy rather than the live field.
            if (OpenedFromWizard  && !foundDevices.Contains(device))
            {
                foundDevices.Add(device);
                EventAggregator.Instance.Publish(new ToolResultEventMessage { Results = new List<object>(foundDevices) });
            }


            message.SourceName = device.Name;
            // With no destination match the connection code is empty, so the value is decoded
            // without translation.
            message.Info = GetMessageType(e.Value, destinationDescription != null ? destinationDescription.ConnectionCode : "" );
            message.DestinationName = destinationDescription != null ? destinationDescription.DestinationName : "";

            // Only read, write and response events get a Type; any other event type leaves it
            // null.
            if (e.EventType == GroupEventType.ValueRead)
            {
                message.Type = @"Read";
            }
            else if (e.EventType == GroupEventType.ValueWrite)
            {
                message.Type = @"Write";
            }
            else if (e.EventType == GroupEventType.ValueResponse)
            {
                message.Type = @"Response";
            }

            // Secure messages keep their base type with a suffix, e.g. "Write (Secure)".
            if (e.IsSecure)
            {
                message.Type += @" (Secure)";
            }

            this.ScanBusMessages.AddOnUi(message);
        }

        /// <summary>
        /// Renders the value bytes as upper-case hex separated by spaces, e.g. bytes 0x0C and 0x1A
        /// give "0C 1A", and appends " | " and the translator's result when it returns non-null.
        /// SizeInBit / 8 is zero for values under 8 bits, so those give an empty string.
        /// </summary>
        private static string GetHexMessageType(GroupValue value, string connectionCode)
        {
            string messageType = "";
            int bytes = value.SizeInBit / 8;
            if (bytes > 0)
            {
                // Capacity of three characters per byte: two hex digits plus a separator.
                StringBuilder sb = new StringBuilder(bytes * 3);
                foreach (byte valueByte in value.Value)
                {
                    if (sb.Length > 0)
                        sb.Append(' ');
                    sb.AppendFormat("{0:x2}", valueByte);
                }
                messageType = sb.ToString().ToUpper();
                object translatedValue = DataPointTranslator.Instance.fromConnectionCode(connectionCode, value.Value);
                if (translatedValue != null)
                {
                    messageType += " | " + translatedValue.ToString();
                }
            }
            return messageType;
        }

        /// <summary>
        /// A null value gives an empty string. An 8-bit value whose first byte is 0 or 1 gets a
        /// fixed Off or On label, e.g. "1 | " plus the On text. Any other byte, e.g. 100, falls
        /// through to the hex form ("64" plus any translation), and values of any other size always
        /// use the hex form.
        /// </summary>
        private static string GetMessageType(GroupValue value, string connectionCode)
        {
            string messageType = "";

            if (value != null)
            {
                if (value.SizeInBit == 8)
                {
                    if (value.Value != null)
                    {
                        messageType = value.Value[0].ToString();
                    }

                    switch (messageType)
                    {
                        case @"0":
                            messageType = @"0 | " + Resources_Diagnostics.txtOff;
                            break;

                        case @"1":
                            messageType = @"1 | " + Resources_Diagnostics.txtOn;
                            break;

                        default:
                            messageType = GetHexMessageType(value, connectionCode);
                            break;

                    }
                }
                else
                {
                    messageType = GetHexMessageType(value, connectionCode);
                }
            }

            return messageType;
        }

        /// <summary>
        /// Logs a row whose Service is the name of the bus's new connection state; the sender is
        /// the subscribed CytezaBus.
        /// </summary>
        private void Bus_ConnectionStateChanged(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;

            BusMessage message = new BusMessage()
            {
                ReceivedTime = $"{now:d} {now:HH:mm:ss.fff}",
                Service = (sender as CytezaBus).ConnectionState.ToString()
            };
            this.ScanBusMessages.AddOnUi(message);
        }

        /// <summary>
        /// Logs a row that carries only the time.
        /// </summary>
        private void BusOnLocalInterfaceAddressChanged(IndividualAddress address)
        {
            DateTime now = DateTime.Now;

            BusMessage message = new BusMessage()
            {
                ReceivedTime = $"{now:d} {now:HH:mm:ss.fff}",

            };
            this.ScanBusMessages.AddOnUi(message);
        }

        #endregion

        /// <summary>
        /// The caches are recreated before any handler is attached, so the handler never sees a
        /// null or stale cache. If interface selection is cancelled the method returns early; the
        /// finally block still runs StopWork. Any exception goes to the exception helper and leaves
        /// IsScanning false.
        /// </summary>
        public void StartScanBusWork()
        {
            if (this.OpenedFromWizard)
            {
                this.ScanBusMessages.Clear();
            }
            foundDevices = new List<BusDevice>();
            foundConnectionCodes = new Dictionary<string, DestinationDescription>();
            try
            {
                if(!GetOrInitializeInterface())
                    return;

                bus = _interfaceHelper.GetBusFromInterface();
                // Connect is called while the state value is 0, that is while the bus is closed.
                if (bus.ConnectionState == 0)
                    bus.Connect();
                bus.ConnectionStateChanged += Bus_ConnectionStateChanged;
                bus.GroupMessageReceived += Bus_GroupMessageReceived;
                // Set only after both handlers are attached, so Stop is enabled only for a bus
                // that can be released.
                this.IsScanning = true;
            }
            catch (Exception ex)
            {
                if (bus != null)
                {
                    bus.Dispose();
                    bus = null;
                }
                exceptionHelper.HandleConnectionException(ex);
            }
            finally
            {
                StopWork();
            }
        }

        /// <summary>
        /// Returns false only when the selection dialog is cancelled; an interface that is already
        /// selected, or any other dialog result, lets the scan continue.
        /// </summary>
        private bool GetOrInitializeInterface()
        {
            var interfaceConnection = _interfaceHelper.SelectedInterface;

            // Runs on every start, before the interface is checked.
            EtsManager.Instance.KillAllETSProcesses();
            if (interfaceConnection == null)
            {
                StartWork(Resources_Diagnostics.statusInterfacesConnected);

                interfaceConnection = _interfaceHelper.SelectedInterface;

                StopWork();

                if (interfaceConnection == null)
                {
                    if (this._interfaceUIHelper.ShowInterfaceSelectionModal() == DialogButtonResult.Cancel)
                        return false;
                }
            }
            return true;
        }

        private ScanBusDto LoadPreviousData()
        {
             
            // Reads the scan log blob of the installation; the constructor handles a null result.
            return (ScanBusDto)ProjectManagerService.GetBlob<ScanBusDto>(installation, BlobIdentifiers.GetValidationScanBusBlobId());
           
        }

        public void SaveCurrentData()
        {
            // Copies the current rows into a new list, so later changes to the log do not alter
            // the saved object.
            ScanBusDto currentData = new ScanBusDto { Messages = new List<BusMessage>(ScanBusMessages) };
            ProjectManagerService.SaveBlob(installation, BlobIdentifiers.GetValidationScanBusBlobId(), currentData);
        }
    }
}
