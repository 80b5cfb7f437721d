/*
 * Drives the WPF panel that places bus devices into the CYTEZA topology of an installation, where
 * areas hold lines and lines hold segments, and selecting an area cascades to a line and then to a
 * segment. Placing and removing devices and switching topology types are handed to the injected
 * topology manager. After each change the class re-checks the selected segment's power reserve,
 * refreshes the device catalog and the not-associated count, and publishes a bill-of-materials
 * update. Errors thrown by the manager become dialogs. The constructor runs Initialize only when
 * panels exist, and the selection setters depend on the order of its steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Services.CytezaTopology;
using JaldeMex.Omega.Services.CytezaTopology.Exceptions;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Panels.ActuatorCatalog;
using JaldeMex.Omega.UI.Panels.Domains;
using JaldeMex.Omega.UI.Panels.Resources;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
    /// <summary>
    /// ViewModel of the CYTEZA topology
    /// </summary>
    public class CytezaTopologyViewModel : NotifyPropertyChangedBase
    {
        #region FIELDS
        private object selectedFloorPanel;
        private DeviceActuatorCatalogViewModel deviceActuatorCatalog;
        private List<CytezaArea> cytezaAreas;
        private CytezaArea selectedArea;
        private CytezaLine selectedLine;
        private CytezaSegment selectedSegment;

        /// <summary>
        /// Backing field for the count of devices not yet placed in any segment, read from the
        /// topology manager after every add, remove or area-0 move.
        /// </summary>
        private int nbDeviceNotAssociated;
        private ICommand addProductToSegment;
        private ICommand removeProductFromSegment;
        private ICommand updateDeviceAddress;
        private IConfigSettings configSettings;
        private ICytezaTopologyManager cytezaTopologyManager;
        private IDialogService dialogService;
        private bool isLineAvailable;
        private bool isSegmentAvailable;
        private bool reserveOfConsumptionPassed;
        private bool canUserDropDevice;
        private readonly Installation installation;
        /// <summary>
        /// Holds its default value until Initialize sets it from the current project.
        /// </summary>
        private CytezaTopologyType selectedTopologyType;

        #endregion

        /// <summary>
        /// Event to notify the toaster manager
        /// </summary>
        public event EventHandler<NotificationToasterEventArgs> NotifyToast;

        #region ActuatorCatalogCouplerViewModel and ActuatorCatalogPowerSupplyViewModel
        public ActuatorCatalogCouplerViewModel ActuatorCatalogIpCouplerVM { get; set; }

        public ActuatorCatalogCouplerViewModel ActuatorCatalogLineCouplerVM { get; set; }

        public ActuatorCatalogPowerSupplyViewModel ActuatorCatalogPowerSupplyVM { get; set; }
        #endregion ActuatorCatalogCouplerViewModel and ActuatorCatalogPowerSupplyViewModel

        #region PROPERTIES
        /// <summary>
        /// Gets the list of floors and panels from the Floors entities
        /// </summary>
        public IList<object> FloorsPanels { get; }

        /// <summary>
        /// Gets the list of panels
        /// </summary>
        public IList<Panel> Panels { get; }

        /// <summary>
        /// Gets or sets the selected floor panel.
        /// </summary>
        public object SelectedFloorPanel
        {
            get => selectedFloorPanel;
            set
            {
                // The value is forwarded to the device catalog only if one exists. During
                // Initialize the floor list is filled before the catalog is built, so the first
                // selection reaches the catalog through its constructor instead.
                if (selectedFloorPanel != value)
                {
                    selectedFloorPanel = value;
                    if (deviceActuatorCatalog != null)
                    {
                        deviceActuatorCatalog.SelectedFloorPanel = SelectedFloorPanel;
                    }

                    OnPropertyChanged("SelectedFloorPanel");
                }
            }
        }

        public bool IsIntegratorVersion => configSettings.IsIntegratorVersion;

        /// <summary>
        /// get the number of floor
        /// </summary>
        public int NbFloor => FloorsPanels.Where(fp => fp is OmegaFloor).Count();

        /// <summary>
        /// get the number of panel
        /// </summary>
        public int NbPanel => FloorsPanels.Where(fp => fp is Panel).Count();

        /// <summary>
        /// Get the index of floor or panel.
        /// </summary>
        public string FloorIndex
        {
            get
            {

                if (SelectedFloorPanel is OmegaFloor)
                {
                    // Gives the 1-based position of the selection among items of its own kind. For
                    // floors A, B then panels P, Q, selecting Q gives "2". An item that is not
                    // found gives IndexOf -1, and so "0".
                    return (FloorsPanels.Where(fp => fp is OmegaFloor).ToList().IndexOf(SelectedFloorPanel) + 1).ToString();
                }

                else
                {
                    // A null selection also lands here, and IndexOf(null) gives -1, so the result
                    // is "0".
                    return (FloorsPanels.Where(fp => fp is Panel).ToList().IndexOf(SelectedFloorPanel) + 1).ToString();
                }
            }
        }

        ///text to display the number of devices not associated
        public int NbDeviceNotAssociated
        {
            get => nbDeviceNotAssociated;
            set
            {
                nbDeviceNotAssociated = value;
                OnPropertyChanged("NbDeviceNotAssociated");
            }
        }

        /// <summary>
        /// Gets or sets the Device catalog
        /// </summary>
        public DeviceActuatorCatalogViewModel DeviceActuatorCatalog

        {
            get => deviceActuatorCatalog;
            set
            {
                deviceActuatorCatalog = value;
                OnPropertyChanged("DeviceActuatorCatalog");
            }
        }

        /// <summary>
        /// Gets or sets the Cyteza topology as Object Model CytezaArea
        /// </summary>
        public List<CytezaArea> CytezaAreas
        {
            get => cytezaAreas;
            set
            {
                cytezaAreas = value;
                OnPropertyChanged("CytezaAreas");
            }
        }

        public CytezaArea SelectedArea
        {
            get => selectedArea;
            set
            {
                // The area is stored before SelectedLine is set, because the line setter
                // recomputes CanUserDropDevice, and that reads the new area.
                selectedArea = value;
                // Area 0 opens on its first line and every other area on its second (Lines[1]), so
                // any area with an Id above zero must hold at least two lines. Setting
                // SelectedLine in turn sets SelectedSegment, which runs the consumption reserve
                // check.
                SelectedLine = selectedArea.Id > 0 ? selectedArea.Lines[1] : selectedArea.Lines[0];
                // Line selection is offered only for areas with an Id above zero.
                IsLineAvailable = selectedArea.Id > 0;
                OnPropertyChanged("SelectedArea");
            }
        }

        public CytezaLine SelectedLine
        {
            get => selectedLine;
            set
            {
                selectedLine = value;
                // Always selects the line's first segment, so each line must hold at least one.
                // The segment setter reruns the reserve check, which reads SelectedLine, so the
                // line has to be stored first.
                SelectedSegment = selectedLine.Segments[0];
                IsSegmentAvailable = selectedLine.Id > 0;
                CanUserDropDevice = IsUserAllowedToAddDevice();
                OnPropertyChanged("SelectedLine");
            }
        }



        public CytezaSegment SelectedSegment
        {
            get => selectedSegment;
            set
            {
                selectedSegment = value;
                // Called without a device, so a dialog appears here only if consumption lands
                // exactly on the 90% threshold; otherwise only ReserveOfConsumptionPassed is
                // updated.
                CheckConsumptionReserve(selectedSegment);
                OnPropertyChanged("SelectedSegment");
            }
        }

        public ICommand AddProductToSegment
        {
            // The command is created on first access and cached. Its CanExecute rejects a null
            // device and any placement that IsUserAllowedToAddDevice refuses.
            get { return addProductToSegment ?? (addProductToSegment = new DelegateCommand<CytezaDevice>(AddProductToSegmentExecute, AddProductToSegmentCanExecute)); }
        }

        public ICommand RemoveProductFromSegment
        {
            get { return removeProductFromSegment ?? (removeProductFromSegment = new DelegateCommand<CytezaDevice>(RemoveProductFromSegmentExecute)); }
        }

        public ICommand UpdateDeviceAddress
        {
            get { return updateDeviceAddress ?? (updateDeviceAddress = new DelegateCommand<CytezaDevice>(UpdateDeviceAddressExecute)); }
        }

        public ICommand EditScene { get; }

        public ICommand DeleteScene { get; }

        public bool IsLineAvailable
        {
            get => isLineAvailable;
            set
            {
                isLineAvailable = value;
                OnPropertyChanged("IsLineAvailable");
            }
        }

        public bool IsSegmentAvailable
        {
            get => isSegmentAvailable;
            set
            {
                isSegmentAvailable = value;
                OnPropertyChanged("IsSegmentAvailable");
            }
        }

        public bool CanUserDropDevice
        {
            get => canUserDropDevice;
            set
            {
                canUserDropDevice = value;
                OnPropertyChanged("CanUserDropDevice");
            }
        }

        /// <summary>
        /// A new list is built on every access, in the order TP backbone, IP backbone, IP main
        /// line.
        /// </summary>
        public static List<CytezaTopologyType> TopologyTypes => new List<CytezaTopologyType>
        {
            CytezaTopologyType.TpBackbone,
            CytezaTopologyType.IpBackbone,
            CytezaTopologyType.IpMainLine
        };

        public CytezaTopologyType SelectedTopologyType
        {
            get => selectedTopologyType;
            set
            {
                // The old value is captured before the field changes, so a refused switch can
                // restore it.
                var oldValue = selectedTopologyType;
                if (value == selectedTopologyType)
                {
                    return;
                }

                // The new value is stored before the compatibility check runs. Note that the check
                // itself may already rewrite the topology (swap backbones, move area-0 devices).
                selectedTopologyType = value;

                // Check if device already exists here !
                if (!CheckForCompatibility(oldValue, value))
                {
                    // The restore is queued at ContextIdle rather than done inline, so the binding
                    // that called this setter finishes first and then reads back the old value.
                    // Until then the field holds the refused value.
                    Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
                    dispatcher.BeginInvoke(new Action(() =>
                    {
                        //Set back to the old value
                        selectedTopologyType = oldValue;
                        OnPropertyChanged("SelectedTopologyType");
                    }), DispatcherPriority.ContextIdle);

                    return;
                }

                // Set topology type in EivProject
                ProjectManagerService.CurrentProject.Project.CytezaTopologyType = value.ToEnum();

                // Only an accepted switch writes the type into the project, recomputes drop
                // permission and rewrites every line's medium type.
                CanUserDropDevice = IsUserAllowedToAddDevice();

                UpdateLinesMediumType();

                OnPropertyChanged("SelectedTopologyType");
            }
        }

        /// <summary>
        /// Check wether or not we want to change the topology. These checks are required because of software limitations
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        private bool CheckForCompatibility(CytezaTopologyType oldValue, CytezaTopologyType newValue)
        {
            // Areas are still null while Initialize sets the type from the project, so any switch
            // made at that point is accepted without dialogs or swaps.
            if (cytezaAreas == null)
            {
                return true;
            }

            // A topology with no participants can switch freely, and nothing needs to be moved.
            if (!cytezaAreas.Any(a => a.HasParticipant))
            {
                return true;
            }

            if (oldValue == CytezaTopologyType.TpBackbone && newValue == CytezaTopologyType.IpBackbone)
            {
                if (cytezaAreas[0].Lines[0].Segments[0].Devices.Count != 0)
                {
                    dialogService.ShowDialog(Resources_Panel.warningMsgDevicesArea0Moved, true,
                        Resources_Panel.warningTitleDevicesArea0);
                    cytezaTopologyManager.RemoveDevicesFromArea0();
                    DeviceActuatorCatalog.InitializeProducts();
                    NbDeviceNotAssociated = cytezaTopologyManager.NotAssociatedDevices.Count;
                }

                cytezaTopologyManager.SwapTpToIpBackbone();
                EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
                return true;
            }

            // Going from IP back to TP backbone needs no device move. Only the manager's swap and
            // a BOM refresh are done.
            if (oldValue == CytezaTopologyType.IpBackbone && newValue == CytezaTopologyType.TpBackbone)
            {
                cytezaTopologyManager.SwapIpToTpBackbone();
                EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
                return true;
            }

            // Any switch into or out of IP main line. Because the earlier return handled the empty
            // case, this point is reached only with participants present, so the user sees the
            // error dialog and the switch is refused.
            if ((oldValue == CytezaTopologyType.TpBackbone || oldValue == CytezaTopologyType.IpBackbone) && newValue == CytezaTopologyType.IpMainLine ||
                oldValue == CytezaTopologyType.IpMainLine && (newValue == CytezaTopologyType.TpBackbone || newValue == CytezaTopologyType.IpBackbone))
            {
                if (cytezaAreas.Any(a => a.HasParticipant))
                {
                    dialogService.ShowDialog(string.Format(Resources_Panel.errorMsgChangeTopologyType, oldValue, newValue), true,
                        Resources_Panel.errorTitleSwitchTopologyType,
                        DialogServiceButtons.CloseButton, DialogServiceIcon.Alert);
                    return false;
                }
                return true;
            }

            // Any pair not listed above is refused, and the setter then queues a revert.
            return false;
        }

        private bool IsUserAllowedToAddDevice()
        {
            if (SelectedArea == null || SelectedLine == null)
            {
                return false;
            }

            // An area and a line with Ids above one are always allowed, whatever the topology
            // type.
            if (selectedArea.Id > 1 &&
                selectedLine.Id > 1)
            {
                return true;
            }

            if (selectedLine.Id == 0 && // Main Line 0 of Area 0 or 1
                SelectedTopologyType == CytezaTopologyType.IpMainLine) // IP/Mainline
            {
                return false;
            }

            if (selectedArea.Id == 0 && // Backbone area (0)
                SelectedTopologyType == CytezaTopologyType.IpBackbone) // IP/Backbone
            {
                return false;
            }

            return true;
        }

        #endregion PROPERTIES

        /// <summary>
        /// Electrician builds always regenerate the whole topology. Integrator builds, and admin
        /// mode, keep the existing topology: they only refresh it and drop couplers and power
        /// supplies that are not assigned.
        /// </summary>
        public void ResetCytezaTopology()
        {
            // Always rebuild a new topology for Electrician version
            if (!configSettings.IsIntegratorVersion && !KonamiCode.Instance.IsAdmin)
            {
                InitElectrecianVersion();
            }
            else
            {
                cytezaTopologyManager.RefreshIntegratorTopology();
                cytezaTopologyManager.UnassignedCouplersCleanup();
                cytezaTopologyManager.UnassignedPowerSupplyCleanup();
            }
        }

        public void ResetDeviceActuatorCatalog()
        {
            // Assigns the field rather than the property, so no change notification for
            // DeviceActuatorCatalog is raised here.
            deviceActuatorCatalog = new DeviceActuatorCatalogViewModel(installation, SelectedFloorPanel);
        }

        /// <summary>
        /// Initializes a new instance of the CytezaTopologyViewModel class
        /// </summary>
        public CytezaTopologyViewModel(Installation installation, IEnumerable<OmegaFloor> floors, IEnumerable<Panel> panels)
        {
            this.installation = installation;
            

            // All three services are resolved from the DI container before Initialize runs, and
            // Initialize reads them at once.
            configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
            cytezaTopologyManager = DIHelper.GetRequiredService<ICytezaTopologyManager>() as ICytezaTopologyManager;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            FloorsPanels = new List<object>();
            Panels = new List<Panel>();

            // Without at least one panel, nothing is initialized. Areas, selections, the catalog
            // and the coupler/power-supply view models stay null, and the floor and panel lists
            // stay empty.
            if (panels.Count() > 0)
            {
                Initialize(floors, panels);
            }
        }


        private void Initialize(IEnumerable<OmegaFloor> floors, IEnumerable<Panel> panels)
        {
            // Catalog view models for IP couplers, line couplers and power supplies, each built on
            // the same installation.
            ActuatorCatalogIpCouplerVM = new ActuatorCatalogIpCouplerViewModel(installation);
            ActuatorCatalogLineCouplerVM = new ActuatorCatalogLineCouplerViewModel(installation);
            ActuatorCatalogPowerSupplyVM = new ActuatorCatalogPowerSupplyViewModel(installation);

            // Get TopologyType
            SelectedTopologyType = CytezaTopologyType.GetTypeFromEnum(ProjectManagerService.CurrentProject.Project.CytezaTopologyType);

            // Init topology with project current context
            ResetCytezaTopology();

            // Taken only after ResetCytezaTopology, so the areas reflect the rebuilt or refreshed
            // topology. Until this line, cytezaAreas is null.
            CytezaAreas = this.cytezaTopologyManager.CytezaAreas;

            // Floors are added before panels, so FloorsPanels lists all floors first and then all
            // panels. InitFloorList also chooses the first floor as the initial selection, which
            // the catalog reset below picks up.
            InitFloorList(floors);
            InitPanelList(panels);

            //Resets the devices catalog with the current selected floor
            ResetDeviceActuatorCatalog();

            //Selects the Area of Main line as default
            SelectedArea = CytezaAreas[1];

            //Initializes the number of devices not associated
            NbDeviceNotAssociated = cytezaTopologyManager.NotAssociatedDevices.Count;

            CheckConsumptionReserve(CytezaAreas[1].Lines[1].Segments[0]);
        }

        public bool ReserveOfConsumptionPassed
        {
            get => reserveOfConsumptionPassed;
            set
            {
                reserveOfConsumptionPassed = value;
                OnPropertyChanged("ReserveOfConsumptionPassed");
            }
        }

        /// <summary>
        /// Sets the reserve flag for a segment. With device set, it also warns when that device's
        /// addition pushed the segment across the threshold. Pass onRemove as true to update the
        /// flag without any dialog.
        /// </summary>
        private void CheckConsumptionReserve(CytezaSegment segment, CytezaDevice device = null, bool onRemove = false)
        {
            // The threshold is 90% of the segment maximum, computed with integers. For a maximum
            // of 640 it is 640 - 6400/100 = 576. For 645 it is 645 - 64 = 581.
            int powerReserve = this.cytezaTopologyManager.SegmentMaxPowerConso - ((this.cytezaTopologyManager.SegmentMaxPowerConso * 10) / 100);
            double deviceConsumption = device?.BusDevice.CatalogProduct.Consumption??0;
            if (segment.Consumption >= powerReserve)
            {
                ReserveOfConsumptionPassed = true;
                // Warns only when consumption without the new device is at or below the threshold.
                // Example with threshold 576: adding a 10 mA device that brings the segment to 580
                // gives 570 <= 576, so a dialog appears. The next 10 mA device gives 590 - 10 =
                // 580 > 576, so no dialog, because the user was already warned.
                if (segment.Consumption - deviceConsumption <= powerReserve && onRemove == false) {
                    dialogService.ShowDialog(Resources_Panel.warningMsgConsumptionReserve, true, Resources_Panel.errorTitleConsumptionReached);
                }
                return;
            }

            //Security for Area 0 to inform the user twice
            if (SelectedLine.Id == 0 && SelectedSegment.Devices.Count > 49)
            {
                ReserveOfConsumptionPassed = true;
                return;
            }

            ReserveOfConsumptionPassed = false;
        }

        /// <summary>
        /// Each known topology error from the electrician build is shown as a dialog and then
        /// swallowed, so Initialize goes on with whatever topology the manager holds.
        /// </summary>
        private void InitElectrecianVersion()
        {
            try
            {
                cytezaTopologyManager.ExecuteElectricianTopology();
            }
            catch (MaxParticipantsTopologyException)
            {
                dialogService.ShowDialog(Resources_Panel.errorMsgMaxParticipant, true, Resources_Panel.errorTitleMaxParticipant);
            }
            catch (MaxPowerTopologyException)
            {
                dialogService.ShowDialog(Resources_Panel.errorMsgMaxPowerSupply, true, Resources_Panel.errorTitleMaxPowerSupply);
            }
            catch (NoMatchingPowerSuppliesException)
            {
                dialogService.ShowDialog(
                    Resources_Panel.errorMsgNoMatchingPowerSupplies, true,
                    Resources_Panel.errorTitleNoMatchingPowerSupplies,
                    DialogServiceButtons.CloseButton, DialogServiceIcon.Alert);
            }
            catch (RedundantPowerSuppliesException)
            {
                dialogService.ShowDialog(
                    Resources_Panel.errorMsgRedundantPowerSupplies, true,
                    Resources_Panel.errorTitleRedundantPowerSupplies,
                    DialogServiceButtons.CloseButton, DialogServiceIcon.Alert);
            }
            catch (MissingModelTopologyException ex)
            {
                // The dialog names the missing model carried by the exception.
                dialogService.ShowDialog(string.Format(Resources_Panel.errorMsgMissingModel, ex.Model), true,
                    Resources_Panel.errorTitleMissingModel,
                    DialogServiceButtons.CloseButton, DialogServiceIcon.Alert);
            }
        }

        /// <summary>
        /// Initializes the floor list.
        /// </summary>
        /// <param name="floors">The floors.</param>
        private void InitFloorList(IEnumerable<OmegaFloor> floors)
        {
            foreach (OmegaFloor f in floors)
            {
                this.FloorsPanels.Add(f);
            }

            // Starts with the first floor, or with null when there are no floors. At this point
            // FloorsPanels holds only floors.
            SelectedFloorPanel = FloorsPanels.Count > 0 ? FloorsPanels.First() : null;
        }

        /// <summary>
        /// Initializes the panel list.
        /// </summary>
        /// <param name="panels">The panels.</param>
        private void InitPanelList(IEnumerable<Panel> panels)
        {
            // Each panel goes into both lists: the combined floor/panel list used for selection
            // and counting, and the panel-only list.
            foreach (Panel p in panels)
            {
                this.FloorsPanels.Add(p);
                this.Panels.Add(p);
            }
        }

        /// <summary>
        /// Replaces a power supply, repeater or coupler. For a TP1 bus device, the swap is rejected
        /// when 90% of the new device's power does not exceed the selected segment's consumption.
        /// Example: a 640 mA supply gives 576, so a segment drawing 600 mA rejects it.
        /// </summary>
        public bool ChangeSpecialDevice(CytezaDevice originalDevice, CytezaDevice newDevice)
        {
            // Bus power supplies consumption > consumption available on the line
            if (newDevice != null
                && newDevice.IsBusDevice
                && newDevice.BusDevice != null
                && newDevice.BusDevice.BusType == BusType.Tp1)
            {
                var psPower = Tp1PowerSupplyDeviceDesigner.GetPower(newDevice.BusDevice);
                if ((0.9 * psPower) <= SelectedSegment.Consumption)
                {
                    dialogService.ShowDialog(Resources_Panel.warningMsgPowerSupplyConsumptionReserve, true, Resources_Panel.errorTitleConsumptionReached);

                    // On rejection the new bus device is deleted, and the manager is never asked
                    // to make the change.
                    newDevice.BusDevice.Delete();
                    return false;
                }
            }

            var changeResult = cytezaTopologyManager.ChangeSpecialDevice(originalDevice, newDevice);
            if (changeResult)
            {
                // After a successful change, the selected segment, area and line get the new
                // device in place of the old one, matched by bus device Id. Only the currently
                // selected elements are updated here.
                if (SelectedSegment.PowerSupply != null && SelectedSegment.PowerSupply.BusDevice.Id == originalDevice.BusDevice.Id)
                {
                    SelectedSegment.PowerSupply = newDevice;
                }

                if (SelectedSegment.Repeater != null && SelectedSegment.Repeater.BusDevice.Id == originalDevice.BusDevice.Id)
                {
                    SelectedSegment.Repeater = newDevice;
                }

                if (SelectedArea.PowerSupply != null && SelectedArea.PowerSupply.BusDevice.Id == originalDevice.BusDevice.Id)
                {
                    SelectedArea.PowerSupply = newDevice;
                }

                if (SelectedArea.LineCoupler != null && SelectedArea.LineCoupler.BusDevice.Id == originalDevice.BusDevice.Id)
                {
                    SelectedArea.LineCoupler = newDevice;
                }

                if (SelectedLine.PowerSupply != null && SelectedLine.PowerSupply.BusDevice.Id == originalDevice.BusDevice.Id)
                {
                    SelectedLine.PowerSupply = newDevice;
                }

                if (SelectedLine.LineCoupler != null && SelectedLine.LineCoupler.BusDevice.Id == originalDevice.BusDevice.Id)
                {
                    SelectedLine.LineCoupler = newDevice;
                }
            }

            return changeResult;
        }
        /// <summary>
        /// This functions adds a device or a coupler to the segment.
        /// Adds also the coupler to the line.
        /// Adding the Device TP Line Coupler from harware catalog will link this device to the Area 0 if the Segment 0 is selected.
        /// </summary>
        /// <param name="device"></param>
        public void AddProductToSegmentExecute(CytezaDevice device)
        {
            // Adding a Device from a catalog
            try
            {
                // The manager gets the current toast subscribers for this add only, and the
                // reference is cleared again after the handlers below.
                cytezaTopologyManager.ToasterEvent = NotifyToast;
                cytezaTopologyManager.AddDeviceToSegment(device, SelectedArea.Id, SelectedLine.Id, SelectedSegment.Id);
                // Checks the reserve with the new device's consumption, so the warning fires only
                // when this add crosses the threshold.
                CheckConsumptionReserve(SelectedSegment, device);
                EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
                // The placed device leaves the catalog, and the not-associated count is read again
                // from the manager.
                DeviceActuatorCatalog.RemoveDeviceFromCatalog(device);
                NbDeviceNotAssociated = cytezaTopologyManager.NotAssociatedDevices.Count;

                // The line-0 warning appears exactly once, when the 50th device is added. Beyond
                // that, the reserve check keeps the flag raised.
                if (selectedLine.Id == 0 && selectedSegment.Devices.Count == 50)
                {
                    dialogService.ShowDialog(Resources_Panel.warningMsgDevicesLine0, true, Resources_Panel.warningTitleDevicesLine0);
                }

            }

            catch (MaxParticipantsTopologyException ex)
            {
                var errorMessage = string.Empty;
                var errorTitle = string.Empty;

                // Limit types other than Line, Topology and DeviceLimits throw a new exception
                // from inside this catch, so it leaves the command handler.
                switch (ex.LimitType)
                {
                    case MaxParticipantsLimitType.Line:
                        // ex.Limit fills the placeholder in each message, telling the user which
                        // limit was hit.
                        errorMessage = string.Format(Resources_Panel.errorMsgMaxLineParticipant, ex.Limit);
                        break;
                    case MaxParticipantsLimitType.Topology:
                        errorMessage = string.Format(Resources_Panel.errorMsgMaxParticipantWithCount, ex.Limit);
                        break;
                    case MaxParticipantsLimitType.DeviceLimits:
                        errorMessage = string.Format(Resources_Panel.errorMsgExceededDeviceLimit, ex.Limit);
                        break;
                    default:
                        throw new Exception($"Unsupported type: {ex.LimitType}");
                }

                switch (ex.LimitType)
                {
                    case MaxParticipantsLimitType.Line:
                        errorTitle = Resources_Panel.errorTitleMaxLineParticipant;
                        break;
                    case MaxParticipantsLimitType.Topology:
                        errorTitle = Resources_Panel.errorTitleMaxParticipant;
                        break;
                    case MaxParticipantsLimitType.DeviceLimits:
                        errorTitle = Resources_Panel.errorTitleLimitOnDevicesReached;
                        break;
                    default:
                        throw new Exception($"Unsupported type: {ex.LimitType}");
                }

                dialogService.ShowDialog(errorMessage, true, errorTitle);
            }

            catch (MaxPowerTopologyException)
            {

                // The message shows the segment's maximum power consumption taken from the
                // manager.
                dialogService.ShowDialog(string.Format(Resources_Panel.errorMsgMaxPowerSupplyWithValue, cytezaTopologyManager.SegmentMaxPowerConso), true, Resources_Panel.errorTitleMaxPowerSupply);
            }
            catch (NoMatchingPowerSuppliesException)
            {
                dialogService.ShowDialog(
                    Resources_Panel.errorMsgNoMatchingPowerSupplies, true,
                    Resources_Panel.errorTitleNoMatchingPowerSupplies,
                    DialogServiceButtons.CloseButton, DialogServiceIcon.Alert);
            }
            catch (RedundantPowerSuppliesException)
            {
                dialogService.ShowDialog(
                    Resources_Panel.errorMsgRedundantPowerSupplies, true,
                    Resources_Panel.errorTitleRedundantPowerSupplies,
                    DialogServiceButtons.CloseButton, DialogServiceIcon.Alert);
            }
            catch (MissingModelTopologyException ex)
            {
                dialogService.ShowDialog(string.Format(Resources_Panel.errorMsgMissingModel, ex.Model), true,
                    Resources_Panel.errorTitleMissingModel,
                    DialogServiceButtons.CloseButton, DialogServiceIcon.Alert);
            }
            // Reached after a successful add and after any of the handled exceptions.
            cytezaTopologyManager.ToasterEvent = null;
        }

        public bool AddProductToSegmentCanExecute(CytezaDevice device)
        {
            return device != null && IsUserAllowedToAddDevice();
        }

        /// <summary>
        /// Mirrors the add. onRemove is true so the reserve flag is recomputed without a dialog,
        /// and the device goes back into the catalog.
        /// </summary>
        public void RemoveProductFromSegmentExecute(CytezaDevice device)
        {
            this.cytezaTopologyManager.RemoveDeviceFromSegment(device, SelectedArea.Id, SelectedLine.Id, SelectedSegment.Id);
            CheckConsumptionReserve(SelectedSegment, null, true);
            EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
            this.DeviceActuatorCatalog.AddDevice(device);
            NbDeviceNotAssociated = cytezaTopologyManager.NotAssociatedDevices.Count;
        }

        private void UpdateDeviceAddressExecute(CytezaDevice device)
        {
            // The address editor's view model is taken from the view's DataContext. If it is not a
            // DevicePhysicalAddressViewModel, nothing is shown.
            DevicePhysicalAddressView newwindow = new DevicePhysicalAddressView(device);

            DevicePhysicalAddressViewModel viewmodel = newwindow.DataContext as DevicePhysicalAddressViewModel;
            if (viewmodel != null)
            {

                dialogService.ShowDialog(newwindow, viewmodel, true, Resources_Panel.txtModifyAddress);

                // Only an Ok result writes the new individual address to the bus device and
                // refreshes the CytezaDevice's physical address. It then re-sorts the selected
                // segment's devices, if a segment is selected.
                if (viewmodel.ButtonResult == DialogButtonResult.Ok)
                {
                    SModeDeviceDesigner.UpdateIA(device.BusDevice, Convert.ToInt32(viewmodel.Address));
                    device.UpdatePhysicalAddress();
                    SelectedSegment?.SortDevices();
                }
            }
        }

        /// <summary>
        /// Writes the main medium type to every line of the installation and saves each one. Both
        /// backbone types use TP1, and only IP main line uses IP. A type outside these three throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void UpdateLinesMediumType()
        {
            var lines = installation.GetLines().ToList();

            switch (selectedTopologyType.ToEnum())
            {
                case EnumCytezaTopologyType.TpBackbone:
                    lines.ForEach(l =>
                        {
                            l.MainMediumType = CytezaMediumType.Tp1;
                            l.Save();
                        });
                    break;
                case EnumCytezaTopologyType.IpBackbone:
                    lines.ForEach(l =>
                        {
                            l.MainMediumType = CytezaMediumType.Tp1;
                            l.Save();
                        });
                    break;
                case EnumCytezaTopologyType.IpMainLine:
                    lines.ForEach(l =>
                        {
                            l.MainMediumType = CytezaMediumType.Ip;
                            l.Save();
                        });
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
