/*
 * Scans every individual address of one bus line and sorts each responding device either into the
 * project's expected devices, which all start out as missing, or into unknown devices. A scan runs
 * from the toggling scan command through ScanLineWork, which resets the lists and tree roots,
 * opens the bus and awaits ScanLineAsync. ScanLineAsync reads the mask and serial of each
 * responder and hands them to ComputeResult, which moves entries between the lists and their
 * trees. The three lists and three tree roots are shared state, so every list change is paired
 * with the matching tree change. The last result is restored from a project blob on construction
 * and written back by SaveCurrentData, while IDataErrorInfo reports an invalid line address.
 */
using Cyteza.Falcon;
using Cyteza.Falcon.Sdk;
using Newtonsoft.Json;
using NLog;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.TreeView;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Common.Toolkit.Extension;
using JaldeMex.Omega.Common.Toolkit.ViewModel;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.ProjectManagement.UiState;
using JaldeMex.Omega.Services.Standalone;
using JaldeMex.Omega.Services.Standalone.EtsManagement;
using JaldeMex.Omega.Services.Standalone.Helper;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Helpers;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Resources;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusDevices.Model;
using JaldeMex.Omega.UI.Services.Standalone;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using BusDevice = JaldeMex.Omega.UI.Diagnostics.Cyteza.Model.BusDevice;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.ScanBusDevices
{
    /// <summary>
    /// Each result list has a tree root kept in step with it; WPF queries the indexer below to
    /// validate the line text.
    /// </summary>
    public class ScanBusDevicesViewModel : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        #region members

        private readonly IInterfaceHelper _interfaceHelper;
        private readonly IInterfaceUIHelper _interfaceUIHelper;

        /// <summary>
        /// Name of the project these results belong to, taken from the stored blob or from the
        /// current project; SaveCurrentData compares it with the current project name before
        /// writing.
        /// </summary>
        private string projectName = null;
        private readonly Installation installation = null;

        /// <summary>
        /// Replaced by a fresh source at the start of every scan, so a cancel from stop or
        /// LeaveView never carries over into the next scan.
        /// </summary>
        private CancellationTokenSource internalTokenSource = null;
        /// <summary>
        /// Token of the source created for the running scan; it is handed to ScanLineAsync.
        /// </summary>
        private CancellationToken internalToken;

        private string scanBusDevicesLine;
        private string currentWork;

        private bool isScanning = false;
        private bool isBusy = false;

        private bool displayDetails = false;
        private bool scanCompletedWithError = false;
        private bool scanCompleted = false;

        /// <summary>
        /// Found, missing and unknown results; a scan replaces these collections instead of
        /// clearing them, so bindings receive new objects through the setters.
        /// </summary>
        private ObservableCollection<BusDevice> scanBusDevicesFoundList;
        private ObservableCollection<BusDevice> missingBusDevicesList;
        private ObservableCollection<BusDevice> unknownBusDevicesFoundList;
        private ICommand scanLineCommand = null;
        private ICommand scanDetailsCommand = null;

        private ICytezaHelper cytezaHelper = null;
        private IDevicesHelper devicesHelper = null;
        private IProductImageHelper productImageHelper = null;

        private ExceptionHelper exceptionHelper = null;

        /// <summary>
        /// Tree roots mirroring the three lists; like the lists, they are swapped for empty roots
        /// when a scan starts.
        /// </summary>
        private ProjectTreeViewItem foundRootItem;
        private ProjectTreeViewItem missingRootItem;
        private ProjectTreeViewItem unknownRootItem;
        #endregion members

        #region Properties


        public string ScanBusDevicesLine
        {
            get { return this.scanBusDevicesLine; }
            set
            {
                this.scanBusDevicesLine = value;
                OnPropertyChanged(() => ScanBusDevicesLine);
            }
        }


        public string CurrentWork
        {
            get { return this.currentWork; }
            set
            {
                this.currentWork = value;
                OnPropertyChanged(() => CurrentWork);
            }
        }


        public bool IsScanning
        {
            get { return this.isScanning; }
            set
            {
                this.isScanning = value;
                OnPropertyChanged(() => IsScanning);
            }
        }
        public bool IsBusy
        {
            get { return this.isBusy; }
            set
            {
                this.isBusy = value;
                OnPropertyChanged(() => IsBusy);
            }
        }

        public bool DisplayDetails
        {
            get { return this.displayDetails; }
            set
            {
                this.displayDetails = value;
                OnPropertyChanged(() => DisplayDetails);
            }
        }
        /// <summary>
        /// Assigned only when a scan ends without error text: true if any device is still missing
        /// or any unknown device answered, in which case ScanCompleted is false; after an error
        /// both stay false.
        /// </summary>
        public bool ScanCompletedWithError
        {
            get { return this.scanCompletedWithError; }
            set
            {
                this.scanCompletedWithError = value;
                OnPropertyChanged(() => ScanCompletedWithError);
            }
        }
        public bool ScanCompleted
        {
            get { return this.scanCompleted; }
            set
            {
                this.scanCompleted = value;
                OnPropertyChanged(() => ScanCompleted);
            }
        }
        public ObservableCollection<BusDevice> ScanBusDevicesFoundList
        {
            get { return this.scanBusDevicesFoundList; }
            set
            {
                this.scanBusDevicesFoundList = value;
                OnPropertyChanged(() => ScanBusDevicesFoundList);
            }
        }
        public ObservableCollection<BusDevice> MissingBusDevicesList
        {
            get { return this.missingBusDevicesList; }
            set
            {
                this.missingBusDevicesList = value;
                OnPropertyChanged(() => MissingBusDevicesList);
            }
        }
        public ObservableCollection<BusDevice> UnknownBusDevicesFoundList
        {
            get { return this.unknownBusDevicesFoundList; }
            set
            {
                this.unknownBusDevicesFoundList = value;
                OnPropertyChanged(() => UnknownBusDevicesFoundList);
            }
        }
        /// <summary>
        /// One command both starts and stops a scan; its CanExecute is queried again after StopWork
        /// calls InvalidateRequerySuggested.
        /// </summary>
        public ICommand ScanLineCommand => this.scanLineCommand ?? (this.scanLineCommand = new DelegateCommand(this.ScanLineExecute, this.ScanLineCanExecute));

        public ICommand ScanDetailsCommand => this.scanDetailsCommand ?? (this.scanDetailsCommand = new DelegateCommand(this.ScanDetailsExecute));

        #endregion properties

        #region Constructors

        /// <summary>
        /// Restores the last stored scan for the installation when a blob exists, keeping its
        /// project name, line and lists; otherwise it starts on line "1.1" with empty lists under
        /// the current project name.
        /// </summary>
        public ScanBusDevicesViewModel(IDevicesHelper devicesHelper)
        {
            this.devicesHelper = devicesHelper;

            this._interfaceHelper = DIHelper.GetRequiredService<IInterfaceHelper>() as IInterfaceHelper;
            this._interfaceUIHelper = DIHelper.GetRequiredService<IInterfaceUIHelper>() as IInterfaceUIHelper;
            this.cytezaHelper = DIHelper.GetRequiredService<ICytezaHelper>() as ICytezaHelper;
            this.productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            this.exceptionHelper = new ExceptionHelper();

            // Must exist before the validation indexer first runs, because AddErrorMessage and
            // RemoveErrorMessage use it without a null check.
            this.Messages = new Dictionary<string, string>();

            // Captured once; all later scans, tree lookups and saves use this installation.
            this.installation = ProjectManagerService.CurrentProject.Installation;
            // Gives ScanLineStop and LeaveView a source to cancel before the first scan has run.
            this.internalTokenSource = new CancellationTokenSource();

            this.FoundRootItem = new ProjectTreeViewItem();
            this.MissingRootItem = new ProjectTreeViewItem();
            this.UnknownRootItem = new ProjectTreeViewItem();

            var savedData = this.LoadPreviousData();

            if (savedData != null)
            {
                this.projectName = savedData.ProjectName;

                this.ScanBusDevicesLine = savedData.LineScanned;
                this.ScanBusDevicesFoundList = new ObservableCollection<BusDevice>(savedData.FoundDevices);

                this.MissingBusDevicesList = new ObservableCollection<BusDevice>(savedData.MissingDevices);
                    
                this.UnknownBusDevicesFoundList = new ObservableCollection<BusDevice>(savedData.UnknownDevices);

                // Trees are built here without the OnUi helpers, on the thread that constructs the
                // view model.
                BuildTreeView(this.FoundRootItem, this.ScanBusDevicesFoundList);
                BuildTreeView(this.MissingRootItem, this.MissingBusDevicesList);
                BuildTreeView(this.UnknownRootItem, this.UnknownBusDevicesFoundList);
            }
            else
            {
                this.projectName = ProjectManagerService.CurrentProject.Project.ProjectName;

                this.ScanBusDevicesLine = "1.1";
                this.ScanBusDevicesFoundList = new ObservableCollection<BusDevice>();
                this.MissingBusDevicesList = new ObservableCollection<BusDevice>();
                this.UnknownBusDevicesFoundList = new ObservableCollection<BusDevice>();
            }
        }
        #endregion Constructors

        #region Methods

        #region Enable
        /// <summary>
        /// Enables the command only while the line text passes the helper's line-address check;
        /// because one command starts and stops a scan, stopping depends on this check too.
        /// </summary>
        bool ScanLineCanExecute()
        {
            return cytezaHelper.IsValidLineAddress(this.ScanBusDevicesLine);
        }
        #endregion Enable

        #region Execution
        /// <summary>
        /// IsScanning stays true from the start of ScanLineWork until its finally block, so a
        /// second invocation during a scan cancels it instead of starting another.
        /// </summary>
        public void ScanLineExecute()
        {
            if (IsScanning)
            {
                this.ScanLineStop();
            }
            else
            {
                this.ScanLineStart();
            }
        }

        /// <summary>
        /// Also forced on by ScanLineWork when a scan ends with missing or unknown devices.
        /// </summary>
        public void ScanDetailsExecute()
        {
            this.DisplayDetails = !this.DisplayDetails;
        }
        #endregion Execution

        #region Works
        private void ScanLineStart()
        {
            this.ScanLineWork();
        }
        /// <summary>
        /// The token is checked at the start of each address and is passed to
        /// OpenConnectionlessAsync; a ping already under way runs out its own 250 ms timeout,
        /// because that token source is not linked to this one.
        /// </summary>
        private void ScanLineStop()
        {
            this.internalTokenSource.Cancel();
        }

        /// <summary>
        /// Being async void, it handles its own exceptions. Every exit passes through the finally
        /// block, including cancellation and the early return when interface selection is
        /// cancelled.
        /// </summary>
        private async void ScanLineWork()
        {
            string error = string.Empty;
            // Starts from empty collections and roots so that results from the previous scan
            // vanish from the view at once.
            this.ScanBusDevicesFoundList = new ObservableCollection<BusDevice>();
            this.MissingBusDevicesList = new ObservableCollection<BusDevice>();
            this.UnknownBusDevicesFoundList = new ObservableCollection<BusDevice>();


            this.MissingRootItem = new ProjectTreeViewItem();
            this.FoundRootItem = new ProjectTreeViewItem();
            this.UnknownRootItem = new ProjectTreeViewItem();

            // The token is taken from the new source, so a cancel issued before this line does not
            // affect the new scan.
            this.internalTokenSource = new CancellationTokenSource();
            this.internalToken = this.internalTokenSource.Token;

            CytezaBus bus = null;

            this.IsScanning = true;
            this.ScanCompleted = false;
            this.ScanCompletedWithError = false;

            try
            {
                // Returns when the user cancels interface selection; the finally block still
                // resets the busy and scanning state.
                if (!this.GetOrInitializeInterface())
                {
                    return;
                }

                bus = this._interfaceHelper.GetBusFromInterface();

                // Connects only when the bus is not already connected.
                if (bus.ConnectionState != BusConnectionState.Connected)
                {
                    bus.Connect();
                }

                this.IsScanning = true;

                await ScanLineAsync(bus, this.internalToken);
            }
            catch (System.OperationCanceledException)
            {
                return;
            }
            catch(Exception ex)
            {
                // Any other failure is logged and turned into error text by the exception helper;
                // non-empty text skips the result evaluation in the finally block.
                this.logger.Error("ScanLineWork: " + ex);

                error = this.exceptionHelper.HandleConnectionException(ex);
            }
            finally
            {
                this.StopWork();

                this.IsScanning = false;

                // The bus is disposed on every exit once it was obtained; it stays null when the
                // method returned before fetching it.
                bus?.Dispose();

                // A cancelled scan also arrives here with empty error text, so its partial lists
                // are judged. For example, stopping part-way leaves the expected devices not yet
                // reached in the missing list, which sets ScanCompletedWithError and opens the
                // details.
                if (string.IsNullOrEmpty(error))
                {
                    this.ScanCompletedWithError = this.MissingBusDevicesList.Any() || this.UnknownBusDevicesFoundList.Any();
                    this.DisplayDetails = this.ScanCompletedWithError;

                    this.ScanCompleted = !this.ScanCompletedWithError;
                }
            }
        }
        /// <summary>
        /// Seeds the missing list with the devices the helper returns for the installation, then
        /// probes line.0 to line.255 in order. Each address that answers a ping is opened once to
        /// read its mask and serial, and the result is classified by ComputeResult.
        /// </summary>
        private async Task ScanLineAsync(CytezaBus bus, CancellationToken token)
        {
            this.StartWork(Resources_Diagnostics.statusScanningLine + " " + this.ScanBusDevicesLine);

            this.MissingBusDevicesList = new ObservableCollection<BusDevice>(this.devicesHelper.GetInstallationDevices(this.installation, true));
            // Runs before the first await, so it is still on the thread that invoked the command;
            // updates made after the awaits go through the OnUi helpers.
            BuildTreeView(this.MissingRootItem, this.missingBusDevicesList);

            DisplayConnectionInterface busInterface = this._interfaceHelper.SelectedInterface;

            // 256 iterations cover every device number from 0 to 255 on the line.
            for (int i = 0; i < 256; i++)
            {
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // Integer division: i = 128 gives 50 and i = 255 gives 99, so the progress text
                // never shows 100%.
                var percent = i * 100 / 256;

                this.CurrentWork = $"{Resources_Diagnostics.statusScanningLine} {this.ScanBusDevicesLine} : {percent}%";

                // For line "1.1" and i = 5, this builds "1.1.5".
                string indivAddress = this.ScanBusDevicesLine + "." + i.ToString();

                // Skips the interface's own address, but only when its IndividualAddress text
                // matches this string exactly.
                if (indivAddress == busInterface.IndividualAddress.ToString())
                    continue;

                try
                {
                    CytezaNetwork network = await bus.GetNetworkAsync();

                    using CancellationTokenSource cts = new CancellationTokenSource();

                    // Each ping gets 250 ms. The timeout surfaces as a TaskCanceledException,
                    // which is swallowed, so result stays false and the address counts as silent.
                    cts.CancelAfter(250);

                    bool result = false;

                    try
                    {
                        result = await network.PingIndividualAddressAsync(indivAddress, cts.Token);
                    }
                    catch (TaskCanceledException)
                    {
                        
                    }

                    if(result)
                    {
                        // Uses the scan token, so a stop at this point throws and ends the loop
                        // through the catch below.
                        var device = await bus.OpenConnectionlessAsync(indivAddress, cancellationToken: token);

                        try
                        {
                            byte[] serial = await this.cytezaHelper.GetFalconSerialNumberAsync(device);

                            // DeviceDescriptor0 is compared as the mask version of the expected
                            // devices.
                            this.ComputeResult(indivAddress, device.DeviceDescriptor0, serial);
                        }
                        finally
                        {
                            // Disposal happens even when reading the serial throws, before the
                            // exception leaves this block.
                            if(device != null)
                            {
                                await device.DisposeAsync();
                            }
                        }
                    }
                }
                catch(Exception ex)
                {
                    // The error is logged and rethrown, so one failing address ends the whole
                    // scan; the catch blocks in ScanLineWork decide whether it counts as a
                    // cancellation or an error.
                    this.logger.Error("ScanLineAsync : " + ex);

                    throw;
                }
            }
        }
        /// <summary>
        /// Matches a responder against the missing list on four conditions: same address, a bus
        /// state other than Missing, the same mask version, and either no stored serial or an
        /// identical one. The first match moves from missing to found, in both the lists and the
        /// trees. When nothing matches, a new unknown entry is created. For example, an expected
        /// device at 1.1.5 whose stored mask differs from the responder's stays missing, and 1.1.5
        /// is also listed as unknown.
        /// </summary>
        private void ComputeResult(string ia, ushort mask, byte[] serial)
        {
            BusDevice device = this.MissingBusDevicesList.FirstOrDefault(d => (d.Address == ia) && (d.BusState != BusDeviceBusState.Missing) && (d.MaskVersion == mask) && (d.SerialNumber == null || d.SerialNumber.SequenceEqual(serial)));

            if (device == null)
            {
                BusDevice unknownDevice = new BusDevice()
                {
                    Name = Resources_Diagnostics.txtUnknownDeviceName,
                    Address = ia,
                    Label = Resources_Diagnostics.txtUnknownDeviceDescription,
                    Icon = this.productImageHelper.GetDefaultImage(),
                    IsUnknown = true
                };

                this.UnknownBusDevicesFoundList.AddOnUi(unknownDevice);
                // Unknown entries are placed directly under their root without any area or line
                // grouping.
                this.AddDeviceToTreeView(this.UnknownRootItem, unknownDevice, true);
            }
            else
            {
                this.ScanBusDevicesFoundList.AddOnUi(device);
                this.MissingBusDevicesList.RemoveOnUi(device);
                this.AddDeviceToTreeView(this.FoundRootItem, device, true);
                RemoveDeviceFromTreeView(device, this.MissingRootItem);
            }
        }

        /// <summary>
        /// IsBusy and CurrentWork drive the status display; ScanLineAsync overwrites CurrentWork
        /// with the percentage for each address.
        /// </summary>
        private void StartWork(string msg)
        {
            this.IsBusy = true;
            this.CurrentWork = msg;
        }
        private void StopWork()
        {
            this.IsBusy = false;
            this.CurrentWork = string.Empty;

            // Makes WPF query the command's CanExecute again once the work has ended.
            CommandManager.InvalidateRequerySuggested();
        }
        #endregion Works

        #region LeaveView
        /// <summary>
        /// Cancels any running scan when the view is left; when no scan is running, the next scan
        /// creates a new source, so this cancel has no lasting effect.
        /// </summary>
        public void LeaveView()
        {
            this.internalTokenSource.Cancel();
        }
        #endregion LeaveView

        #region Validation

        /// <summary>
        /// Called by WPF per bound property name; only ScanBusDevicesLine is checked, and every
        /// other name returns an empty string. It also keeps Messages in step, so that Message
        /// shows the current error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string error = string.Empty;

                switch (columnName)
                {
                    case "ScanBusDevicesLine":
                        if (!this.cytezaHelper.IsValidLineAddress(this.ScanBusDevicesLine))
                        {
                            error = Resources_Diagnostics.txtErrorScanLine;
                            AddErrorMessage("ScanBusDevicesLine", error);
                        }
                        else
                        {
                            RemoveErrorMessage("ScanBusDevicesLine");
                        }
                        break;
                };

                return error;
            }
        }

        public string Error { get; }

        public Dictionary<string, string> Messages { get; }

        /// <summary>
        /// Returns the value of the first entry in Messages, or an empty string when there is none.
        /// </summary>
        public string Message
        {
            get
            {
                if ((this.Messages != null) && (this.Messages.Any()))
                {
                    return this.Messages.FirstOrDefault().Value;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// An existing entry for the field keeps its first text. The change notifications are
        /// raised every time, whether or not anything changed.
        /// </summary>
        private void AddErrorMessage(string field, string error)
        {
            if (!this.Messages.ContainsKey(field))
            {
                Messages.Add(field, error);
            }

            OnPropertyChanged(() => Messages);
            OnPropertyChanged(() => Message);
        }
        /// <summary>
        /// Removing a field that has no entry is allowed; the notifications are still raised.
        /// </summary>
        private void RemoveErrorMessage(string field)
        {
            if (Messages.ContainsKey(field))
            {
                Messages.Remove(field);
            }

            OnPropertyChanged(() => Messages);
            OnPropertyChanged(() => Message);
        }

        #endregion Validation
        /// <summary>
        /// Kills all ETS processes first, on every scan. When no interface is selected, the
        /// selection is read once more under a busy status; if there is still none, the selection
        /// dialog is shown. Only a Cancel result returns false, and any other result lets the scan
        /// proceed.
        /// </summary>
        private bool GetOrInitializeInterface()
        {
            DisplayConnectionInterface connectionInterface = this._interfaceHelper.SelectedInterface;

            EtsManager.Instance.KillAllETSProcesses();

            if (connectionInterface == null)
            {
                this.StartWork(Resources_Diagnostics.statusInterfacesConnected);

                DisplayConnectionInterface selectedInterface = this._interfaceHelper.SelectedInterface;

                this.StopWork();

                if (selectedInterface == null)
                {
                    var result = this._interfaceUIHelper.ShowInterfaceSelectionModal();

                    if(result == DialogButtonResult.Cancel)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The constructor treats a null result as meaning no stored scan.
        /// </summary>
        private ScanLineDto LoadPreviousData()
        {
            return (ScanLineDto)ProjectManagerService.GetBlob<ScanLineDto>(this.installation, BlobIdentifiers.GetValidationScanLineBlobId());
        }

        /// <summary>
        /// Writes only when the current project's name equals the one recorded for these results,
        /// so results kept under another project name are not stored into this installation. The
        /// lists are copied into new lists, so later changes to the collections do not alter the
        /// saved entries.
        /// </summary>
        public void SaveCurrentData()
        {
            if (this.projectName != ProjectManagerService.CurrentProject.Project.ProjectName)
            {
                return;
            }

            var dataToSave = new ScanLineDto()
            {
                ProjectName = this.projectName,
                LineScanned = this.ScanBusDevicesLine,
                FoundDevices = new List<BusDevice>(this.scanBusDevicesFoundList),
                MissingDevices = new List<BusDevice>(this.missingBusDevicesList),
                UnknownDevices = new List<BusDevice>(this.unknownBusDevicesFoundList)          
            };

            ProjectManagerService.SaveBlob(this.installation, BlobIdentifiers.GetValidationScanLineBlobId(), dataToSave);
        }


        public ProjectTreeViewItem FoundRootItem
        {
            get { return this.foundRootItem; }
            set
            {
                this.foundRootItem = value;
                OnPropertyChanged(() => FoundRootItem);
            }
        }
        public ProjectTreeViewItem MissingRootItem
        {
            get { return this.missingRootItem; }
            set
            {
                this.missingRootItem = value;
                OnPropertyChanged(() => MissingRootItem);
            }
        }

        public ProjectTreeViewItem UnknownRootItem
        {
            get { return this.unknownRootItem; }
            set
            {
                this.unknownRootItem = value;
                OnPropertyChanged(() => UnknownRootItem);
            }
        }

        /// <summary>
        /// Clears the root's children and then adds each device; onUi selects the helpers that
        /// perform these changes on the UI thread.
        /// </summary>
        private void BuildTreeView(ProjectTreeViewItem root, IEnumerable<BusDevice> devices, bool onUi = false)
        {
            if (onUi)
            {
                root.Children.ClearOnUi();
            }
            else
            {
                root.Children.Clear();
            }

            foreach (var device in devices)
            {
                this.AddDeviceToTreeView(root, device, onUi);
            }
        }

        /// <summary>
        /// Builds a tree node for the device and files it under group nodes derived from its
        /// domain, reusing an existing group node when one with the same type and name is found
        /// among the direct children.
        /// </summary>
        private void AddDeviceToTreeView(ProjectTreeViewItem root, BusDevice device, bool onUi = false)
        {
            var deviceItem = new ProjectTreeViewItem()
            {
                Domain = device.ParentName,
                Name = device.Name,
                Address = device.Address,
                Image = device.Icon,
                Label = device.Label,
                Model = device.ModelLabel,
                Type = TreeViewItemType.Device
            };

            if (device.IsUnknown)
            {
                root.AddChild(deviceItem, onUi);
                return;
            }

            // The core device is looked up once by CoreDeviceId among the installation's CYTEZA
            // devices and stored on the device, so later calls skip the search.
            if(device.CoreDevice == null)
            {
                device.CoreDevice = this.installation.GetBusDevices(BusType.CYTEZA).FirstOrDefault(d => d.Id == device.CoreDeviceId);
            }

            Welsaria.Omega.Core.Model.Domain domain = device.CoreDevice?.Domain;

            // A device without a domain gets no tree node, although it stays in its list.
            if (domain == null)
            {
                return;
            }

            // Function creates area(domain). Line creates area(parent) and then line(domain). Zone
            // creates area(grandparent), line(parent) and then zone(domain). Static creates a
            // domain node. Any other domain type adds nothing. Groups are matched by name only, so
            // two domains with the same name share one node.
            switch (domain.DomainType)
            {
                case DomainType.Function:
                    {
                        var area = root.Children.FirstOrDefault(i => (i.Type == TreeViewItemType.Area) && (i.Name == domain.Name)) ?? new ProjectTreeViewItem(root, TreeViewItemType.Area, domain.Name, onUi);
                        area.AddChild(deviceItem, onUi);
                        break;
                    }
                case DomainType.Line:
                    {
                        var area = root.Children.FirstOrDefault(i => (i.Type == TreeViewItemType.Area) && (i.Name == domain.Parent.Name)) ?? new ProjectTreeViewItem(root, TreeViewItemType.Area, domain.Parent.Name, onUi);
                        var line = area.Children.FirstOrDefault(i => (i.Type == TreeViewItemType.Line) && (i.Name == domain.Name)) ?? new ProjectTreeViewItem(area, TreeViewItemType.Line, domain.Name, onUi);
                        line.AddChild(deviceItem, onUi);
                        break;
                    }
                case DomainType.Zone:
                    {
                        var area = root.Children.FirstOrDefault(i => (i.Type == TreeViewItemType.Area) && (i.Name == domain.Parent.Parent.Name)) ?? new ProjectTreeViewItem(root, TreeViewItemType.Area, domain.Parent.Parent.Name, onUi);
                        var line = area.Children.FirstOrDefault(i => (i.Type == TreeViewItemType.Line) && (i.Name == domain.Parent.Name)) ?? new ProjectTreeViewItem(area, TreeViewItemType.Line, domain.Parent.Name, onUi);
                        var zone = line.Children.FirstOrDefault(i => (i.Type == TreeViewItemType.Zone) && (i.Name == domain.Name)) ?? new ProjectTreeViewItem(line, TreeViewItemType.Zone, domain.Name, onUi);
                        zone.AddChild(deviceItem, onUi);
                        break;
                    }
                case DomainType.Static:
                    {
                        var domainItem = root.Children.FirstOrDefault(i => (i.Type == TreeViewItemType.Domain) && (i.Name == domain.Name)) ?? new ProjectTreeViewItem(root, TreeViewItemType.Domain, domain.Name, onUi);
                        domainItem.AddChild(deviceItem, onUi);
                        break;
                    }
            }
        }

        /// <summary>
        /// Finds the node by name, parent name, model label and address and removes it, together
        /// with any group nodes that would be left empty; when nothing is found, nothing changes.
        /// </summary>
        private static void RemoveDeviceFromTreeView(BusDevice device, ProjectTreeViewItem root)
        {
            var deviceItem = root.FindDeviceItem(device.Name, device.ParentName, device.ModelLabel, device.Address);

            if (deviceItem == null)
            {
                return;
            }

            ProjectTreeViewItem parent = deviceItem.Parent;

            // Walks up while the parent has only this child and is not the root. For example, a
            // device that is the only child of zone Z, which is the only zone of line L, inside
            // area A that has two lines, leads to removing L from A.
            while ((parent.Children.Count == 1) && (!parent.IsRoot))
            {
                deviceItem = parent;
                parent = parent.Parent;
            }

            parent.Children.RemoveOnUi(deviceItem);
        }

        #endregion methods
    }
}
