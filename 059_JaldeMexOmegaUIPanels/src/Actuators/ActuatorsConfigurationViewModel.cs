/*
 * Drives the panel configuration screen. It keeps a list of panel view models, each with its
 * actuators and a drop zone of loads waiting to be connected, and it mirrors every user action
 * into the core model through the designer helpers. Loads move between the loads catalog, a
 * panel's semi-automatic drop zone and actuator channels, and each move also sets or clears the
 * load's panel link in the core model. Panels are added by hand, generated per floor or for the
 * whole building, then filled by a PanelBuilder composition, after which panels are rebuilt from
 * the core and unplaced loads go back to the catalog. Whenever a panel's actuator list is rebuilt,
 * ApplyCurrentOrder re-sorts it with the last chosen sort, keeping each extension right after its
 * master, while IDataErrorInfo errors are stored in a dictionary that also gates the start
 * command.
 */
namespace JaldeMex.Omega.UI.Panels.Actuators
{
    using Common.Controls;
    using Common.Controls.Catalog;
    using Common.Controls.Catalog.Filters;
    using Common.Toolkit;
    using Configuration;
    using Services.Events;
    using Panels.ActuatorCatalog;
    using Panels.ActuatorModal;
    using Panels.Domains;
    using Panels.Resources;
    using Welsaria.Omega.Core.Design;
    using Welsaria.Omega.Core.Library.Products;
    using Welsaria.Omega.Core.Model;
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using AppPreferences;
    using Services;

    /// <summary>
    /// View Model class for Actuators configuration.
    /// </summary>
    public class ActuatorsConfigurationViewModel :
        NotifyPropertyChangedBase, IDataErrorInfo
    {
        /// <summary>
        /// The installation.
        /// </summary>
        private readonly Installation installation;

        /// <summary>
        /// The default building.
        /// </summary>
        private readonly Domain defaultBuilding;

        /// <summary>
        /// Set a boolean tu true or false whether the actuators are loading
        /// </summary>
        private bool isActuatorsLoading;

        /// <summary>
        ///  The selected floor.
        /// </summary>
        private OmegaFloor selectedFloor;

        /// <summary>
        /// The loads catalog
        /// </summary>
        private LoadsCatalogViewModel loadsCatalog;

        /// <summary>
        /// The current selected panel.
        /// </summary>
        private Domains.Panel selectedPanel;

        /// <summary>
        /// Manage the visibility of the catalog
        /// </summary>
        private Visibility catalogVisibility;

        /// <summary>
        /// On/Off semi automatic zone
        /// </summary>
        private Visibility semiAutoZoneVisibility;

        /// <summary>
        /// This property let or not the user to select if one panel per floor or
        /// if the system take full control to create panels.
        /// </summary>
        private bool letMeDoIt;

        /// <summary>
        /// The nb of panels to create.
        /// </summary>
        private int nbOfPanelsToCreate;

        /// <summary>
        /// Number of loads not assigned to a panel
        /// </summary>
        private int loadsNb;

        /// <summary>
        /// spare value from preferences
        /// </summary>
        private readonly int preferencesSpares;

        /// <summary>The add panel.</summary>
        private ICommand addPanel;

        /// <summary>The delete panel.</summary>
        private ICommand deletePanel;

        /// <summary>The reset panel.</summary>
        private ICommand resetPanel;

        /// <summary>The reset all panels.</summary>
        private ICommand resetAllPanels;

        /// <summary>The semi automatic add actuators.</summary>
        private ICommand semiAutomaticAddActuators;

        /// <summary>The add actuator.</summary>
        private ICommand addActuator;

        /// <summary>The semi automatic change visibility command.</summary>
        private ICommand semiAutomaticChangeVisibility;

        /// <summary>The delete actuator.</summary>
        private ICommand deleteActuator;

        /// <summary>
        /// Lazily created backing field of DeleteLoadOnChannel; it is built on the first read of
        /// the property and the same command instance is reused afterwards.
        /// </summary>
        private ICommand deleteLoadOnChannel;

        /// <summary>The start conf.</summary>
        private ICommand startConf;

        /// <summary>
        /// Is actuators expanded
        /// </summary>
        private bool actuatorsExpanded;

        /// <summary>
        /// Command to expand all actuators
        /// </summary>
        private ICommand actuatorsExpandCommand;

        /// <summary>
        /// Command to sort actuators by Alphanumeric
        /// </summary>
        private ICommand actuatorsNameSortCommand;

        /// <summary>
        /// Command to sort actuators by type
        /// </summary>
        private ICommand actuatorsTypeSortCommand;

        /// <summary>
        /// The type of filter to apply to load list
        /// </summary>
        private string filterType;

        /// <summary>
        /// URL Config setup
        /// </summary>
        private readonly ActuatorsUrlConfig urlConfig;

        /// <summary>
        /// The product dragged and dropped.
        /// </summary>
        private PowerDevice draggedDevice;

        /// <summary>
        /// The source function.
        /// </summary>
        private BusFunction sourceFunction;

        /// <summary>
        /// IStringComparer to sort Actuators by natural number order
        /// </summary>
        private readonly IStringComparerHelper comparerHelper;

        /// <summary>
        /// The dialog service.
        /// </summary>
        private readonly IDialogService dialogService;

        /// <summary>
        /// The messages.
        /// </summary>
        private readonly Dictionary<string, string> messages;

        /// <summary>
        /// Indicates what the app can do for selecting the panel for each load.
        /// Definitive mode means that the app pick automatically a panel for each load (no choice for the user)
        /// </summary>
        private bool takeFullControl;
        /// <summary>
        /// Indicates what the app can do for selecting the panel for each load.
        /// Define a panel for each floor concerned by the selected loads
        /// </summary>
        private bool onePanelPerFloor;
        /// <summary>
        /// Indicates what the app can do for selecting the panel for each load.
        /// Define only one panel for the selected loads
        /// </summary>
        private bool onePanelForBuilding;

        /// <summary>
        /// Last sort direction chosen by the user: true keeps the natural-sort result in order,
        /// false builds it reversed. ApplyCurrentOrder reuses it, so panels rebuilt later keep the
        /// user's order.
        /// </summary>
        private bool _actuatorSortAlpha = true;
        /// <summary>
        /// Name of the ActuatorViewModel property given to the natural sort. The two sort commands
        /// set it to "ActuatorName" or "ActuatorModel", and the initial values make the first sort
        /// ascending by name.
        /// </summary>
        private string _actuatorSortType = "ActuatorName";

        /// <summary>
        /// Gets the current product catalog.
        /// </summary>
        public ActuatorCatalogViewModel ActuatorCatalogVM { get; private set; }

        /// <summary>
        /// Gets a value is integrator version.
        /// </summary>
        public bool IsIntegratorVersion => (DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings).IsIntegratorVersion;

        /// <summary>
        /// Gets or sets a value indicating whether is actuators loading.
        /// </summary>
        public bool IsActuatorsLoading
        {
            get
            {
                return isActuatorsLoading;
            }

            set
            {
                isActuatorsLoading = value;
                // The constructor sets this to true, and UpdatePanels clears it once every panel
                // has been rebuilt, so the view can show a loading state in between.
                OnPropertyChanged("IsActuatorsLoading");
            }
        }

        /// <summary>
        /// Gets the floors.
        /// </summary>
        public IList<OmegaFloor> Floors { get; }

        /// <summary>
        /// Gets or sets the selected floor.
        /// </summary>
        public OmegaFloor SelectedFloor
        {
            get
            {
                return this.selectedFloor;
            }

            set
            {
                this.selectedFloor = value;
                // The loads catalog keeps its own floor filter in step with this one. The
                // constructor sets the floor before the catalog exists, which is why the null
                // check is needed; the catalog is then created with that same floor.
                if (this.loadsCatalog != null)
                {
                    this.loadsCatalog.SelectedFloor = this.SelectedFloor;
                }

                this.OnPropertyChanged("SelectedFloor");
            }
        }

        /// <summary>
        /// Gets or sets the loads catalog.
        /// </summary>
        public LoadsCatalogViewModel LoadsCatalog
        {
            get
            {
                return this.loadsCatalog;
            }

            set
            {
                this.loadsCatalog = value;
                this.OnPropertyChanged("LoadsCatalog");
            }
        }

        /// <summary>
        /// Gets the panels.
        /// </summary>
        public ObservableCollection<Domains.Panel> Panels { get; }

        /// <summary>
        /// Gets or sets the current selected panel.
        /// </summary>
        public Domains.Panel SelectedPanel
        {
            get
            {
                return this.selectedPanel;
            }

            set
            {
                this.selectedPanel = value;
                this.OnPropertyChanged("SelectedPanel");
            }
        }

        /// <summary>
        /// Gets or sets a variable that indicates the visibility of the catalog
        /// </summary>
        public Visibility CatalogVisibility
        {
            get
            {
                return this.catalogVisibility;
            }

            set
            {
                this.catalogVisibility = value;
                this.OnPropertyChanged("CatalogVisibility");
            }
        }

        /// <summary>Gets or sets the semi automatic zone visibility.</summary>
        public Visibility SemiAutoZoneVisibility
        {
            get
            {
                return this.semiAutoZoneVisibility;
            }

            set
            {
                this.semiAutoZoneVisibility = value;
                this.OnPropertyChanged("SemiAutoZoneVisibility");
            }
        }

        /// <summary>
        /// Gets defines if the user want that the app to do all the job for the selecting panel of each load
        /// </summary>
        public bool LetMeDoIt
        {
            get
            {
                return letMeDoIt;
            }

            set
            {
                // The field is stored before OnePanelPerFloor is set because that setter ignores
                // writes while letMeDoIt is false. Enabling LetMeDoIt therefore always defaults to
                // one panel per floor, while turning it off leaves both mode flags as they were.
                letMeDoIt = value;
                if (value == true)
                {
                    OnePanelPerFloor = true;
                }

                OnPropertyChanged("LetMeDoIt");
            }
        }

        /// <summary>
        /// Gets defines if the app can take full controle on panel for each load
        /// </summary>
        public bool TakeFullControl
        {
            get
            {
                return takeFullControl;
            }

            set
            {
                // These assignments go through setters that only take effect while letMeDoIt is
                // true, so with LetMeDoIt off the floor and building flags keep their previous
                // values.
                if (value == true)
                {
                    OnePanelPerFloor = false;
                    OnePanelForBuilding = false;
                }

                takeFullControl = value;
                OnPropertyChanged("TakeFullControl");
            }
        }

        /// <summary>
        /// Gets defines if the app can create one panel per floor for selected loads
        /// </summary>
        public bool OnePanelPerFloor
        {
            get
            {
                return onePanelPerFloor;
            }

            set
            {
                // While LetMeDoIt is false the write is dropped and no change notification is
                // raised, so a bound control is not told that its value was refused.
                if (letMeDoIt == true)
                {
                    onePanelPerFloor = value;
                    OnPropertyChanged("OnePanelPerFloor");
                }
            }
        }

        /// <summary>
        /// Gets defines if the app can create only 1 panel for all the buildings for selected loads
        /// </summary>
        public bool OnePanelForBuilding
        {
            get
            {
                return onePanelForBuilding;
            }

            set
            {
                // Same gate as OnePanelPerFloor: the value is kept, and the change announced, only
                // while LetMeDoIt is true.
                if (letMeDoIt == true)
                {
                    onePanelForBuilding = value;
                    OnPropertyChanged("OnePanelForBuilding");
                }
            }
        }

        /// <summary>
        /// Gets or sets the nb of panels to create.
        /// </summary>
        public int NbOfPanelsToCreate
        {
            get
            {
                return this.nbOfPanelsToCreate;
            }

            set
            {
                this.nbOfPanelsToCreate = value;
                this.OnPropertyChanged("NbOfPanelsToCreate");
            }
        }

        /// <summary>
        /// Gets or sets the number of loads not assigned to a panel
        /// </summary>
        public int LoadsNb
        {
            get
            {
                return this.loadsNb;
            }

            set
            {
                this.loadsNb = value;
                this.OnPropertyChanged("LoadsNb");
            }
        }

        /// <summary>
        /// Get or set the type of filter applyed on load list
        /// </summary>
        public string FilterType
        {
            get
            {
                return this.filterType;
            }

            set
            {
                this.filterType = value;
                this.OnPropertyChanged("FilterType");
            }
        }

        /// <summary>
        /// Gets a value indicating whether actuators expanded
        /// </summary>
        public bool ActuatorsExpanded
        {
            get
            {
                return this.actuatorsExpanded;
            }

            set
            {
                this.actuatorsExpanded = value;
                this.OnPropertyChanged("ActuatorsExpanded");
            }
        }

        /// <summary>
        /// Gets or sets the product dragged and dropped.
        /// </summary>
        public PowerDevice DraggedDevice
        {
            get
            {
                return this.draggedDevice;
            }

            set
            {
                // A notification is raised only when a different reference is assigned, so setting
                // the same device again raises no event.
                if (this.draggedDevice != value)
                {
                    this.draggedDevice = value;
                    this.OnPropertyChanged("DraggedDevice");
                }
            }
        }

        /// <summary>
        /// Gets or sets the source function.
        /// </summary>
        public BusFunction SourceFunction
        {
            get
            {
                return this.sourceFunction;
            }

            set
            {
                // As with DraggedDevice, only a change of reference is stored and announced.
                if (this.sourceFunction != value)
                {
                    this.sourceFunction = value;
                    this.OnPropertyChanged("SourceFunction");
                }
            }
        }

        /// <summary>
        /// Gets the add panel.
        /// </summary>
        public ICommand AddPanel => this.addPanel ?? (this.addPanel = new DelegateCommand(this.AddPanelExecute, this.AddPanelCanExecute));

        /// <summary>
        /// Gets the delete panel.
        /// </summary>
        public ICommand DeletePanel => this.deletePanel ?? (this.deletePanel = new DelegateCommand(this.DeletePanelExecute, this.deletePanelCanExecute));

        /// <summary>
        /// Gets the reset panel.
        /// </summary>
        public ICommand ResetPanel => this.resetPanel ?? (this.resetPanel = new DelegateCommand(this.ResetPanelExecute));

        /// <summary>
        /// Gets the reset all panels.
        /// </summary>
        public ICommand ResetAllPanels => this.resetAllPanels ?? (this.resetAllPanels = new DelegateCommand(this.ResetAllPanelsExecute));

        /// <summary>
        /// Gets the semi automatic add actuators.
        /// </summary>
        public ICommand SemiAutomaticAddActuators => this.semiAutomaticAddActuators ?? (this.semiAutomaticAddActuators = new DelegateCommand(this.SemiAutomaticAddActuatorsExecute));

        /// <summary>
        /// Gets the add actuator.
        /// </summary>
        public ICommand AddActuator => this.addActuator ?? (this.addActuator = new DelegateCommand(this.AddActuatorExecute));

        /// <summary>
        /// Gets the semi automatic change visibility command.
        /// </summary>
        public ICommand SemiAutomaticChangeVisibility => this.semiAutomaticChangeVisibility ?? (this.semiAutomaticChangeVisibility = new DelegateCommand(this.SemiAutomaticChangeVisibilityExecute));

        /// <summary>
        /// Gets the delete actuator.
        /// </summary>
        public ICommand DeleteActuator =>
            this.deleteActuator ??
            (
                this.deleteActuator = new DelegateCommand<ActuatorViewModel>(this.DeleteActuatorExecute, this.DeleteActuatorCanExecute)
            );

        /// <summary>
        /// Gets the delete load on channel.
        /// </summary>
        public ICommand DeleteLoadOnChannel => this.deleteLoadOnChannel ?? (this.deleteLoadOnChannel = new DelegateCommand<ChannelContainer>(this.DeleteLoadOnChannelExecute));

        /// <summary>
        /// Gets the start configuration.
        /// </summary>
        public ICommand StartConf => this.startConf ?? (this.startConf = new DelegateCommand(this.StartConfExecute, this.StartConfCanExecute));

        /// <summary>
        /// Start is enabled only while the validation dictionary is empty; the NbOfPanelsToCreate
        /// entry that the indexer adds for an out-of-range count disables it.
        /// </summary>
        private bool StartConfCanExecute()
        {
            return !this.messages.Any();
        }

        /// <summary>
        /// Expand all actuators
        /// </summary>
        public ICommand ActuatorsExpandCommand => this.actuatorsExpandCommand ?? (this.actuatorsExpandCommand = new DelegateCommand<bool>(this.ActuatorsExpandExecute));

        /// <summary>
        /// Sort actuators by alphanumeric sorting of name
        /// </summary>
        public ICommand ActuatorsNameSortCommand => this.actuatorsNameSortCommand ?? (this.actuatorsNameSortCommand = new DelegateCommand<bool>(this.ActuatorsNameSortedExecute));

        /// <summary>
        /// Sort actuators by alphanumeric sorting of modele
        /// </summary>
        public ICommand ActuatorsTypeSortCommand => this.actuatorsTypeSortCommand ?? (this.actuatorsTypeSortCommand = new DelegateCommand<bool>(this.ActuatorsTypeSortedExecute));

        /// <summary>
        /// Gets the edit scene.
        /// </summary>
        public ICommand EditScene { get; }

        /// <summary>
        /// Gets the delete scene.
        /// </summary>
        public ICommand DeleteScene { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ActuatorsConfigurationViewModel"/> class.
        /// </summary>
        /// <param name="installation">The installation.</param>
        /// <param name="defaultBuilding">The default building.</param>
        /// <param name="floors">The floors.</param>
        /// <param name="installationPanels">The installation panels.</param>
        /// <param name="preferenceSpares">The preference spares.</param>
        public ActuatorsConfigurationViewModel(Installation installation, Domain defaultBuilding, IList<OmegaFloor> floors, ObservableCollection<Domains.Panel> installationPanels, int preferenceSpares)
        {
            // Both helpers are resolved before any property is set, because the sort at the end of
            // the constructor, reached through UpdatePanels, already uses comparerHelper.
            this.comparerHelper = DIHelper.GetRequiredService<IStringComparerHelper>() as IStringComparerHelper;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            this.urlConfig = new ActuatorsUrlConfig();
            // The message dictionary must exist before any validation runs, because
            // StartConfCanExecute, IsValid and the indexer all read it.
            this.messages = new Dictionary<string, string>();

            this.defaultBuilding = defaultBuilding;
            this.installation = installation;

            // Loading is flagged until UpdatePanels, the last constructor step, has rebuilt every
            // panel.
            this.IsActuatorsLoading = true;
            this.Floors = floors;
            // Defaults to the first floor. With an empty floor list the selection stays null, and
            // panels added later are created with a null floor.
            this.SelectedFloor = this.Floors.Count > 0 ? this.Floors.First() : null;
            this.ActuatorCatalogVM = new ActuatorCatalogViewModel(installation);
            // A null collection is replaced by an empty one, so Panels is never null after
            // construction. A collection that is passed in is shared by reference, so panels added
            // or removed here are visible to its owner too.
            this.Panels = installationPanels ?? new ObservableCollection<Domains.Panel>();
            // The first panel is selected so that UpdatePanels and the sort at the end of the
            // constructor have a panel to work on.
            if (this.Panels.Any())
            {
                this.SelectedPanel = this.Panels.First();
            }

            // See if we need to refresh BOM while adding or removing devices from Actuators
            foreach (Domains.Panel panels in this.Panels)
            {
                // Weak handlers keep the actuator lists from holding this view model alive; each
                // add or remove of an actuator asks for a device recount in the bill of materials.
                // Only panels present at construction are hooked here, and AddPanelExecute adds no
                // such handler for new panels.
                WeakEventManager<ObservableCollection<ActuatorViewModel>, NotifyCollectionChangedEventArgs>.AddHandler(panels.Actuators, "CollectionChanged", this.Actuators_CollectionChanged);
            }

            this.preferencesSpares = preferenceSpares;
            // Adding, removing or clearing panels updates the catalog visibility and also requests
            // a device recount.
            WeakEventManager<ObservableCollection<Domains.Panel>, NotifyCollectionChangedEventArgs>.AddHandler(this.Panels, "CollectionChanged", this.Panels_CollectionChanged);
            // Without an installation no scenes are applied and LoadsCatalog stays null. The
            // unassigned-load counter is only updated once the catalog's product list changes.
            if (installation != null)
            {
                SceneDesigner.ApplyScenes(installation);
                this.LoadsCatalog = new LoadsCatalogViewModel(installation, this.SelectedFloor);
                WeakEventManager<ObservableCollection<CatalogProductViewModel>, NotifyCollectionChangedEventArgs>.AddHandler(this.LoadsCatalog.Products, "CollectionChanged", this.LoadsCollectionChanged);
            }

            // The semi-automatic drop zone starts collapsed; StartConfExecute or the visibility
            // command opens it.
            this.SemiAutoZoneVisibility = Visibility.Collapsed;
            // Catalog visibility is derived from whether any panel exists at this point.
            this.ChooseCatalogVisibility();
            // Setting LetMeDoIt also sets OnePanelPerFloor, so the default mode is semi-automatic
            // with one panel per floor.
            this.LetMeDoIt = true;
            // One panel by default, inside the 1 to 20 range that the validator accepts.
            this.NbOfPanelsToCreate = 1;

            // UpdatePanels calls LoadsCatalog.InitializeProducts and reads SelectedPanel, so it
            // has to run last, after the catalog and the selection are in place.
            this.UpdatePanels();
        }

        /// <summary>
        /// Shared by every panel's actuator collection. The event details are ignored, and any
        /// change only triggers the recount message.
        /// </summary>
        private void Actuators_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
        }

        /// <summary>
        /// This function need to take all the not connected loads in the semiautomatic zone and remove them on the catalog.
        /// </summary>
        private bool ManageUnconnectedLoadsInSemiAutomaticDropZone(JaldeMex.Omega.UI.Panels.Domains.Panel panel, bool isUserAlreadyWarned = false)
        {
            // The returned flag carries the "already warned" state forward. A caller looping over
            // several panels passes back what the previous call returned, so the failure dialog
            // appears only once per run.
            bool internalUserWarningResult = isUserAlreadyWarned;
            // After a core rebuild, loads still in LoadsToConnect are the ones the composition
            // could not place on any channel.
            if (panel.LoadsToConnect.Count > 0)
            {
                
                if (!internalUserWarningResult)
                {
                    // The warning is modal and shown before the cleanup; its answer does not
                    // change what follows.
                    this.dialogService.ShowDialog(
                    Resources_Panel.txtSemiAutomaticFailure,
                      enableCheckBox: true,
                      title: Resources_Panel.titleSemiAutomaticFailure,
                      buttons: DialogServiceButtons.OK,
                      messageIcon: DialogServiceIcon.warning) ;
                    internalUserWarningResult = true;
                }

                using (new WaitCursor())
                {
                    foreach (LoadsProductViewModel l in panel.LoadsToConnect)
                    {
                        // Clearing the panel link in the core model is what makes each load count
                        // as unassigned again, so InitializeProducts can list it in the catalog.
                        PowerDesigner.SetPanel(l.Load, null);
                    }

                    // The drop zone is cleared only after the loop, because the loop enumerates
                    // this collection and clearing it during the loop would break the enumeration.
                    panel.LoadsToConnect.Clear();
                    // The catalog is rebuilt once for each panel that had leftovers, not once per
                    // load.
                    this.LoadsCatalog.InitializeProducts();
                }
            }

            // Example: three panels where only the first has leftovers. The dialog shows for the
            // first, true is returned and passed in for the other two, so no second dialog can
            // appear.
            return internalUserWarningResult;
        }

        /// <summary>
        /// Update the panels.
        /// </summary>
        public void UpdatePanels()
        {
            // The wait cursor covers the whole rebuild and is reset only after the catalog has
            // been refreshed.
            Mouse.OverrideCursor = Cursors.Wait;

            foreach (Domains.Panel panel in this.Panels)
            {
                panel.Actuators.Clear();
                //********************************************************
                //* This function uses the core to init the panel
                panel.UpdatePanelFromCore(false);
                //********************************************************
                foreach (LoadsProductViewModel p in panel.LoadsToConnect)
                {
                    PowerDesigner.SetPanel(p.Load, null);
                }

                panel.LoadsToConnect.Clear();
            }

            // The catalog is refreshed once, after all panels are rebuilt, so every released load
            // appears in it.
            this.LoadsCatalog.InitializeProducts();
            // Loading ends before the expand state is computed, and that computation reads the
            // selected panel's actuators.
            this.IsActuatorsLoading = false;
            Mouse.OverrideCursor = null;
            this.ActuatorsExpandInitState();

            // The rebuilt actuator lists are re-sorted with the user's last sort choice.
            this.ApplyCurrentOrder();
        }

        /// <summary>
        /// Update loads for a panel and return them in the catalog. Actuators are not touched.
        /// </summary>
        /// <param name="panel"></param>
        public void UpdatePanelLoads(Domains.Panel panel)
        {
                // Delete all notconnected Load in the semi auto zone
                foreach (LoadsProductViewModel l in panel.LoadsToConnect)
                {
                    // The panel link is cleared while the loads are still reachable through
                    // LoadsToConnect. That link is what lets InitializeProducts list them in the
                    // catalog again.
                    PowerDesigner.SetPanel(l.Load, null); // Just in case
                }

                panel.LoadsToConnect.Clear();

            // The catalog is reinitialized once at the end instead of adding each load
            // individually; the panel's actuators and channels are left as they are.
            this.LoadsCatalog.InitializeProducts();
        }

        /// <summary>
        /// Loadses the collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void LoadsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Counts actuator-type devices across the whole installation whose Panel is still
            // null, regardless of which products changed. Example: 10 such devices with 4 assigned
            // to panels give LoadsNb 6.
            this.LoadsNb = installation.GetDevices(DeviceType.Actuator).Where(d => ((PowerDevice)d).Panel == null).Count();
            // The filter label is refreshed on every product list change, because applying filters
            // changes that list.
            this.GetFilterType();
        }

        /// <summary>
        /// Gets the type of filter
        /// </summary>
        private void GetFilterType()
        {
            // One active filter shows its own label, several show the generic filtered text, and
            // none shows the plain loads text, so exactly one branch always runs.
            if (this.LoadsCatalog.ActivatedFilters.Count == 1)
            {
                this.FilterType = this.LoadsCatalog.ActivatedFilters.First().Label;
            }
            else if (this.LoadsCatalog.ActivatedFilters.Count > 1)
            {
                this.FilterType = Resources_Panel.txtFiltered;
            }
            else if (!this.LoadsCatalog.ActivatedFilters.Any())
            {
                this.FilterType = Resources_Panel.txtLoads;
            }
        }

        /// <summary>
        /// Add panel
        /// </summary>
        private void AddPanelExecute()
        {
            Domains.Panel p;
            // Panel numbers continue from the highest existing number, so gaps left by deleted
            // panels are not reused. Example: panels 1, 2 and 5 give a new panel 6.
            int max = 0;

            if (this.Panels != null && this.Panels.Any())
            {
                max = this.Panels.Max(pan => pan.Number);
            }

            // When no panel is selected the new panel gets number 1, whatever numbers the existing
            // panels have.
            if (this.Panels != null && this.Panels.Any() && this.SelectedPanel != null)
            {
                p = new Domains.Panel(this.selectedFloor, max + 1);
            }
            else
            {
                p = new Domains.Panel(this.selectedFloor, 1);
            }

            // The core-model panel is created under the default building with the view model's
            // generated name, so the two are linked from the start.
            p.DomainPanel = DomainDesigner.CreatePanel(this.defaultBuilding, p.PanelName);

            // Adding raises Panels_CollectionChanged, which shows the catalog and requests a
            // device recount.
            this.Panels.Add(p);

            // The new panel becomes selected. ManualPanelAddition and both automatic modes rely on
            // this to fill the panel right after creating it.
            this.SelectedPanel = p;
        }

        /// <summary>
        /// Determines whether this instance [can execute] the specified LOG.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can execute] the specified LOG; otherwise, <c>false</c>.
        /// </returns>
        private bool AddPanelCanExecute()
        {
            // The command is disabled from 20 panels on, the same upper bound the
            // NbOfPanelsToCreate validation uses. The direct calls from ManualPanelAddition and
            // the automatic modes do not go through this check.
            return this.Panels.Count < 20;
        }

        /// <summary>
        /// Determines whether this instance [can execute] the specified LOG.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can execute] the specified LOG; otherwise, <c>false</c>.
        /// </returns>
        private bool deletePanelCanExecute()
        {
            // Deletion needs both a non-empty list and a selected panel, because
            // DeletePanelExecute works entirely on SelectedPanel.
            if (this.Panels.Any() && this.selectedPanel != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Deletes the panel.
        /// </summary>
        private void DeletePanelExecute()
        {
            // Nothing changes unless the user confirms with OK.
            if (this.Panels.Any() && UserInputResult.OK == this.dialogService.ShowDialog(
                Resources_Panel.txtDeletePanel,
                enableCheckBox: true,
                title: Resources_Panel.titleDeletePanel,
                buttons: DialogServiceButtons.OKCancel,
                messageIcon: DialogServiceIcon.warning))
            {
                // Firstly, we try to select all Line or Ip couplers into panel and we move this one at the building level
                foreach (var bus in this.SelectedPanel.DomainPanel.GetBusDevices(BusType.IpInterface).ToList().Concat(
                    this.SelectedPanel.DomainPanel.GetBusDevices(BusType.Ethernet).ToList().Where(
                        d => BusDeviceDesigner.IsLineCoupler(d) || BusDeviceDesigner.IsIpCoupler(d)).ToList()))
                {
                    // Couplers are moved to the installation's first building before the panel's
                    // devices are deleted, so they survive the panel. This uses the first building
                    // of the installation, not defaultBuilding.
                    DomainDesigner.MoveDevice(installation.GetBuildings().First(), bus);
                }

                // This handles the core model: it deletes the panel's devices and its domain. The
                // view-model drop zone and channels are walked afterwards to give their loads
                // back.
                this.DeletePanelDevices(this.SelectedPanel.DomainPanel);

                // Loads waiting in the drop zone go back to the catalog; entries with no load
                // model are skipped.
                foreach (LoadsProductViewModel l in this.selectedPanel.LoadsToConnect)
                {
                    if (l != null && l.LoadModel != null)
                    {
                        this.AddDevicetoCatalog(l);
                    }
                }

                // Each loaded channel returns its load to the catalog before its connector is
                // removed. AddDevicetoCatalog must run first because RemoveDeviceFromChannel
                // clears LoadAdded.
                foreach (ActuatorViewModel a in this.selectedPanel.Actuators)
                {
                    foreach (ChannelContainer cc in a.ChannelList)
                    {
                        if (cc != null && cc.LoadAdded != null)
                        {
                            this.AddDevicetoCatalog(cc.LoadAdded);

                            this.RemoveDeviceFromChannel(cc);
                        }
                    }
                }

                // The next selection is chosen before removal, so a deleted panel never stays
                // selected. With only one panel, FirstOrDefault yields null and nothing is
                // selected afterwards.
                Domains.Panel panelToRemove = this.SelectedPanel;
                if (this.Panels.Any())
                {
                    this.SelectedPanel = this.Panels.FirstOrDefault(pan => pan != panelToRemove);
                }

                // Removal raises Panels_CollectionChanged, which collapses the catalog if this was
                // the last panel.
                this.Panels.Remove(panelToRemove);
            }
        }

        /// <summary>
        /// Resets all panels.
        /// </summary>
        private void ResetAllPanelsExecute()
        {
            if (UserInputResult.OK == this.dialogService.ShowDialog(
                Resources_Panel.txtResetAllPanels,
                enableCheckBox: true,
                title: Resources_Panel.titleResetAllPanels,
                buttons: DialogServiceButtons.OKCancel,
                messageIcon: DialogServiceIcon.warning))
            {
                // Each panel keeps its couplers by moving them to the first building, then loses
                // its devices and its core domain.
                foreach (Domains.Panel panel in this.Panels)
                {
                    // Keep line couplers and ip couplers
                    foreach (var bus in panel.DomainPanel.GetBusDevices(BusType.IpInterface).ToList().Concat(
                        panel.DomainPanel.GetBusDevices(BusType.Ethernet).ToList().Where(
                            d => BusDeviceDesigner.IsLineCoupler(d) || BusDeviceDesigner.IsIpCoupler(d)).ToList()))
                    {
                        DomainDesigner.MoveDevice(installation.GetBuildings().First(), bus);

                    }

                    this.DeletePanelDevices(panel.DomainPanel);
                }
                SelectedFloor = Floors.FirstOrDefault();
                // Clearing raises a single collection change, which collapses the catalog. Unlike
                // DeletePanelExecute, this method does not return loads from channels or drop
                // zones to the catalog.
                this.Panels.Clear();
            }
        }

        /// <summary>
        /// Resets panel.
        /// </summary>
        private void ResetPanelExecute()
        {
            this.DeletePanelDevices(this.selectedPanel.DomainPanel);
        }

        private void DeletePanelDevices(Domain parent)
        {
            IEnumerable<BusDevice> devices = parent.GetBusDevices(BusType.Optimus).ToList().Concat(parent.GetBusDevices(BusType.Ethernet).ToList().Where(d => !BusDeviceDesigner.IsLineCoupler(d) || !BusDeviceDesigner.IsIpCoupler(d)));
            if (devices != null)
            {
                foreach (BusDevice device in devices)
                {
                    if (OptimusDesigner.GetExtensions(device).Count > 0)
                    {
                        // Delete optimus device inside the panel together with its extension devices
                        DomainDesigner.DeleteDevice(parent, device, true);
                    }
                }
            }

            // The panel domain is removed from the default building last, after its devices have
            // been handled.
            DomainDesigner.DeleteChild(this.defaultBuilding, parent);
        }

        /// <summary>
        /// Adds the actuator.
        /// </summary>
        private void AddActuatorExecute()
        {
            // The picker is sized from the main window, at half its width and seven eighths of its
            // height. Example: a 1600×900 window gives an 800×787.5 dialog.
            double dialogWidth = Application.Current.MainWindow.ActualWidth - (Application.Current.MainWindow.ActualWidth / 2);
            double dialogHeight = Application.Current.MainWindow.ActualHeight - (Application.Current.MainWindow.ActualHeight / 8);

            ModalDialogWindowActuator md = new ModalDialogWindowActuator(
                Application.Current.MainWindow,
                this.ActuatorCatalogVM,
                dialogWidth,
                dialogHeight);

            // The branch runs when ShowModalDialog returns false; the chosen product is then read
            // from SelectedActuator.
            if (!md.ShowModalDialog())
            {
                if (md.SelectedActuator != null)
                {
                    // if extension

                    if (md.SelectedActuator.DeviceModel.BusType == BusType.OptimusExtension)
                    {
                        // Maps the chosen extension's product id to the master product ids it may
                        // attach to. Any other extension id leaves the array null, and the null is
                        // passed on to MasterActuatorsViewModel as it is.
                        string[] extensionsType = null;

                        if (md.SelectedActuator.DeviceModel != null && !string.IsNullOrEmpty(md.SelectedActuator.DeviceModel.ProductId))
                        {
                            if (md.SelectedActuator.DeviceModel.ProductId.Equals("optimus.extension.switch"))
                            {
                                extensionsType = new string[] { "optimus.master.switch", "optimus.master.dim" };
                            }
                            else if (md.SelectedActuator.DeviceModel.ProductId.Equals("optimus.extension.dim"))
                            {
                                extensionsType = new string[] { "optimus.master.dim" };
                            }
                        }

                        md.close(); // close modal first 
                        // Candidate masters come only from the selected panel's actuators,
                        // together with the allowed master types found above.
                        var mav = new MasterActuatorsViewModel(this.SelectedPanel.Actuators, extensionsType);
                        // With no eligible master the extension cannot be placed, so a warning is
                        // shown instead and nothing is added.
                        if (mav.MasterActuators.Count > 0)
                        {
                            ModalDialogWindowSelectActuator mdSelect = new ModalDialogWindowSelectActuator(Application.Current.MainWindow, mav, dialogWidth, dialogHeight);
                            if (!mdSelect.ShowModalDialog() && mdSelect.SelectedActuator != null)
                            {
                                ActuatorViewModel master = (ActuatorViewModel)mdSelect.SelectedActuator;
                                // The extension is built with the chosen master as its parent. It
                                // is added to the panel only if its Actuator is not null.
                                ActuatorViewModel actuator = new ActuatorViewModel(this.SelectedPanel.DomainPanel, md.SelectedActuator.DeviceModel, this.SelectedPanel, master, this.urlConfig);
                                if (actuator.Actuator != null)
                                {
                                    this.selectedPanel.Actuators.Add(actuator);
                                    // After the extension is added, the master's channel list is
                                    // refreshed and reinitialized so it reflects the new
                                    // extension, and then the extension's name is repaired.
                                    master.RefreshChannelList();
                                    master.InitializeChannels();
                                    actuator.RepairExtensionActuatorName();
                                }
                            }
                        }
                        else
                        {
                            this.dialogService.ShowDialog(
                            Resources_Panel.txtInsertMasterFirst,
                              enableCheckBox: true,
                              title: Resources_Panel.txtWarning,
                              buttons: DialogServiceButtons.OK,
                              messageIcon: DialogServiceIcon.warning);
                        }
                    }
                    else
                    {
                        //if master
                        ActuatorViewModel actuator = new ActuatorViewModel(this.SelectedPanel.DomainPanel, md.SelectedActuator.DeviceModel, this.SelectedPanel, null, this.urlConfig);
                        // A master is built without a parent actuator; as with extensions, it is
                        // listed only when its Actuator is not null.
                        if (actuator.Actuator != null)
                        {
                            this.selectedPanel.Actuators.Add(actuator);
                        }
                        md.close(); // close modal first 
                    }
                }
            }

            // Runs after the dialog on every path, cancelled or not, so the actuator list always
            // ends in the current sort order.
            this.ApplyCurrentOrder();
        }

        /// <summary>
        /// Change the visibility of the Semiative zone if is collapsed, and vice-versa
        /// </summary>
        private void SemiAutomaticChangeVisibilityExecute()
        {
            // Any state other than Collapsed, Hidden included, counts as shown and switches to
            // Collapsed.
            if (this.SemiAutoZoneVisibility != Visibility.Collapsed)
            {
                this.SemiAutoZoneVisibility = Visibility.Collapsed;
            }
            else
            {
                this.SemiAutoZoneVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs the composition synchronously on the caller's thread with no cancellation, then
        /// computes a name for every device the builder created. It is static and works only on its
        /// arguments.
        /// </summary>
        private static void SemiAutomaticTaskProcess(
            PanelBuilder builder,
            List<PowerDevice> loadsToConnect,
            PanelCompositionProgress progress)
        {
            builder.Compose(loadsToConnect, CancellationToken.None, progress);
            // Only devices created by this composition are named; actuators that already existed
            // keep their names.
            foreach (BusDevice obj in builder.CreatedDevices)
            {
                ActuatorViewModel.ComputeActuatorName(obj);
            }
        }

        /// <summary>
        /// Builds preferences, extends the product exclusions and composes actuators for the loads
        /// in the selected panel's drop zone. Callers must select the intended panel first, since
        /// every step reads SelectedPanel.
        /// </summary>
        private void AddSemiAutomaticActuatorsForSelectedPanel()
        {
            PanelBuilderPreferences panelBuilderPreferences = new PanelBuilderPreferences();
            // For the China catalog region one extra manufacturer is added to the builder
            // preferences.
            if (Services.AppSettings.CountryCatalog.Instance.CatalogLocalization == AppPreferences.AppSettings.RegionCode.China)
            {
                panelBuilderPreferences.Manufacturers.Add("Feller");
            }

            // Every PowerDeviceType gets the same spare count from the preferences, keyed by its
            // enum name. Example: preferencesSpares 2 sets the spare count of each type to 2.
            foreach (PowerDeviceType value in Enum.GetValues(typeof(PowerDeviceType)))
            {
                var name = Enum.GetName(typeof(PowerDeviceType), value);
                panelBuilderPreferences.Spares[name] = this.preferencesSpares;
            }

            PanelBuilder builder = new PanelBuilder(this.SelectedPanel.DomainPanel, panelBuilderPreferences);

            IEnumerable<string> exclusion = builder.ExcludedCatalogProducts;
            List<string> exclusionList = null;

            // The builder's own exclusions are copied into a new list, or an empty list is used
            // when it has none, so extra product ids can be appended without changing the
            // builder's collection.
            if (exclusion != null)
            {
                exclusionList = exclusion.ToList();
            }
            else
            {
                exclusionList = new List<string>();
            }
            // These catalog products are always excluded from semi-automatic composition, on top
            // of whatever the builder already excluded.
            exclusionList.Add("MTN6725-0004");
            exclusionList.Add("MEG6725-0004");
            exclusionList.Add("MTN6725-0003");
            exclusionList.Add("MEG6725-0003");

            // The combined list is assigned back so the builder composes with it.
            builder.ExcludedCatalogProducts = exclusionList;
            PanelCompositionProgress progress = new PanelCompositionProgress();
            // Only the core load objects are passed, as a snapshot list, so later changes to
            // LoadsToConnect do not affect this composition.
            List<PowerDevice> loadsToConnect = this.SelectedPanel.LoadsToConnect.Select(l => l.Load).ToList();

            SemiAutomaticTaskProcess(builder, loadsToConnect, progress);
        }

        /// <summary>
        /// Methode to add actuator using semi automatic process - No more Async
        /// </summary>
        private void SemiAutomaticAddActuatorsExecute()
        {
            // The using block disposes the WaitCursor when the composition finishes or throws.
            using (new WaitCursor())
            {
                AddSemiAutomaticActuatorsForSelectedPanel();
            }

            //**************************************
            // Cleaning loads to connect in each panel (not done in core)
            this.SelectedPanel.LoadsToConnect.Clear();

            // UPDATING PROCESS
            bool internalMessageBoxResult = false;
            // Every panel is rebuilt from the core, not only the one that was composed. The
            // warning flag is threaded through so the failure dialog appears at most once for the
            // whole run.
            foreach (Domains.Panel panel in this.Panels)
            {
                using (new WaitCursor())
                {
                    // Both lists are emptied before UpdatePanelFromCore(true) rebuilds the panel;
                    // whatever is in LoadsToConnect afterwards is handled below as unplaced.
                    panel.Actuators.Clear();
                    panel.LoadsToConnect.Clear();
                    //******** UPDATE PANEL FROM CORE ********
                    panel.UpdatePanelFromCore(true);
                    //*****************************************
                }

                // Updating: Gettins loads that were note able to be connected in the semiauto zone
                internalMessageBoxResult = this.ManageUnconnectedLoadsInSemiAutomaticDropZone(panel, internalMessageBoxResult);
            }

            using (new WaitCursor())
            {
                // Sorting affects only the selected panel's actuator list.
                this.ApplyCurrentOrder();
            }

            // Close semiauto zone after process
            this.SemiAutoZoneVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Deletes the actuator.
        /// </summary>
        /// <param name="actuator">the actuator.</param>
        private void DeleteActuatorExecute(ActuatorViewModel actuator)
        {
            if (actuator == null || this.SelectedPanel == null || this.SelectedPanel.DomainPanel == null)
            {
                // Should never happen
                return;
            }

            // Stays null for a master. For an extension it is set to its master in the selected
            // panel and used later to refresh that master's channels.
            ActuatorViewModel masterActuator = null;
            // Extensions can only be removed from the end of the chain. An extension whose
            // Position differs from its master's extension count is refused.
            if (actuator.Actuator.BusType == BusType.OptimusExtension)
            {
                ExtensionDevice extensionDevice = (ExtensionDevice)actuator.Actuator.PhysicalDevice;
                //Test to see if can delete extension or not
                //An extension can not be deleted if he is not the last extension position
                foreach (ActuatorViewModel avm in this.SelectedPanel.Actuators)
                {
                    // The master is found by comparing each actuator's physical device id with the
                    // extension's MasterId. If none matches, the position check is skipped and
                    // deletion goes on with masterActuator null.
                    if (avm.Actuator != null && avm.Actuator.PhysicalDevice.DeviceId == extensionDevice.MasterId)
                    {
                        masterActuator = avm;
                        var masterExtensions = OptimusDesigner.GetExtensions(avm.Actuator);
                        // Positions are treated as 1-based: with three extensions only position 3
                        // may be removed. Example: deleting position 1 of 3 is refused, and the
                        // message lists the extensions at positions 2 and 3.
                        if (extensionDevice.Position != masterExtensions.Count)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine(Resources_Panel.txtDeleteOnlyLastExtension);
                            sb.AppendLine();
                            // index follows each extension's place in the master's list, starting
                            // at 1, so only the extensions after the one being deleted are listed.
                            int index = 1;
                            foreach (BusDevice o in masterExtensions)
                            {
                                if (index > extensionDevice.Position)
                                {
                                    sb.AppendLine(o.Name);
                                }

                                index++;
                            }

                            this.dialogService.ShowDialog(
                                sb.ToString(),
                                enableCheckBox: true,
                                title: Resources_Panel.txtWarning,
                                buttons: DialogServiceButtons.OK,
                                messageIcon: DialogServiceIcon.warning);

                            return;
                        }

                        // Stops at the first matching master once its position check has passed.
                        break;
                    }
                }
            }

            // An actuator that still has extensions cannot be deleted; all of them are listed so
            // the user knows what to remove first.
            var exts = OptimusDesigner.GetExtensions(actuator.Actuator).ToList();
            if (exts.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(Resources_Panel.txtDeleteExtensionsFirst);
                sb.AppendLine();
                exts.ForEach(e => sb.AppendLine(e.Name));
                this.dialogService.ShowDialog(
                    sb.ToString(),
                    enableCheckBox: true,
                    title: Resources_Panel.txtWarning,
                    buttons: DialogServiceButtons.OK,
                    messageIcon: DialogServiceIcon.warning);

                return;
            }

            // Loads are returned and the device deleted only after confirmation; cancelling leaves
            // everything unchanged.
            if (UserInputResult.OK == this.dialogService.ShowDialog(Resources_Panel.txtDeleteActuator,
              enableCheckBox: true,
              title: Resources_Panel.titleDeleteActuator,
              buttons: DialogServiceButtons.OKCancel,
              messageIcon: DialogServiceIcon.warning))
            {
                // Each loaded channel gives its load back to the catalog before its connector is
                // removed, because RemoveDeviceFromChannel clears LoadAdded.
                foreach (ChannelContainer channel in actuator.ChannelList)
                {
                    if (channel != null && channel.LoadAdded != null)
                    {
                        this.AddDevicetoCatalog(channel.LoadAdded);

                        this.RemoveDeviceFromChannel(channel);
                    }
                }

                // The master's loaded channels are captured before deletion, so they can be
                // compared with the master's channels once it has been refreshed.
                List<ChannelContainer> loadsToTreat = null;
                if (masterActuator != null)
                {
                    // If is extension, remove all loads in master
                    loadsToTreat = new List<ChannelContainer>();
                    foreach (ChannelContainer channel in masterActuator.ChannelList)
                    {
                        if (channel != null && channel.LoadAdded != null)
                        {
                            loadsToTreat.Add(channel);
                        }
                    }
                }

                // The core device is deleted first, and then its view model is taken out of the
                // selected panel.
                DomainDesigner.DeleteDevice(this.SelectedPanel.DomainPanel, actuator.Actuator, true);
                this.SelectedPanel.Actuators.Remove(actuator);

                if (masterActuator != null)
                {
                    // If is extension, refresh channels in master with new function
                    masterActuator.RefreshChannelList();
                    masterActuator.InitializeChannels();
                    // old channel are staying in catalog
                    foreach (ChannelContainer channel in loadsToTreat)
                    {
                        if (channel != null && channel.Function != null)
                        {

                            bool keepFunction = false;
                            foreach (ChannelContainer newchannel in masterActuator.ChannelList)
                            {
                                if (newchannel != null && newchannel.Function != null)
                                {
                                    if (channel.Function.Id == newchannel.Function.Id)
                                    {
                                        keepFunction = true;
                                        break;
                                    }
                                }
                            }

                            if (!keepFunction)
                            {
                                this.AddDevicetoCatalog(channel.LoadAdded);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether this instance [can execute] the specified LOG.
        /// </summary>
        /// <param name="actuator">the actuator.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can execute] the specified LOG; otherwise, <c>false</c>.
        /// </returns>
        private bool DeleteActuatorCanExecute(ActuatorViewModel actuator)
        {
            // Enabled only for an actuator listed in the selected panel when that panel has a core
            // domain.
            if (actuator != null && this.SelectedPanel?.DomainPanel != null && this.SelectedPanel.Actuators != null && this.SelectedPanel.Actuators.Contains(actuator))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes a load in manual mode
        /// </summary>
        /// <param name="channelClicked">The channel object on which the read should be removed.</param>
        private void DeleteLoadOnChannelExecute(ChannelContainer channelClicked)
        {
            // A null parameter or a click on an empty channel does nothing.
            if (channelClicked?.LoadAdded == null)
            {
                return;
            }

            // The load goes back to the catalog before RemoveDeviceFromChannel clears LoadAdded,
            // which this call reads.
            this.AddDevicetoCatalog(channelClicked.LoadAdded);
            this.RemoveDeviceFromChannel(channelClicked);

            // The check uses the channel's Function, which RemoveDeviceFromChannel does not
            // change, so it still sees the function the load was on.
            if (AdaptedFunctionHelper.IsFunctionAdapted(channelClicked.Function))
            {
                // Convert it to a normal function
                AdaptedFunctionHelper.ResetChannelToDefault(channelClicked, null);

                // refresh channels
                ActuatorViewModel actuatorOwner = channelClicked.ParentActuator;
                // The owning actuator's channels are refreshed and reinitialized to show the
                // restored default function, and the panel is then re-sorted.
                actuatorOwner.RefreshChannelList();
                actuatorOwner.InitializeChannels();

                this.ApplyCurrentOrder();
            }
        }

        /// <summary>
        /// Methode to click on start configuration button
        /// </summary>
        private void StartConfExecute()
        {
            using (new WaitCursor())
            {
                // With LetMeDoIt on, the drop zone is shown and one of the two automatic modes
                // runs; if neither mode flag is set, no panel is created, but the zone and catalog
                // still become visible. With LetMeDoIt off, empty panels are added by hand.
                if (this.LetMeDoIt == true)
                {
                    this.SemiAutoZoneVisibility = Visibility.Visible;
                    // One panel per floor wins when both flags are set.
                    if (this.OnePanelPerFloor == true)
                    {
                        // Generate one panel per floor
                        this.OnePanelPerFloorConfig();
                    }
                    else if (this.OnePanelForBuilding == true)
                    {
                        this.OnePanelForBuildingConfig();
                    }
                }
                else
                {
                    this.ManualPanelAddition();
                }

                // Sorting and showing the catalog happen after any of the three paths.
                this.ApplyCurrentOrder();
                //Show catalog
                this.CatalogVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Add a new panel manually i.e. without semiAuto mode
        /// </summary>
        private void ManualPanelAddition()
        {
            // Each AddPanelExecute selects the panel it just created, which numbers the next one;
            // the first panel is reselected afterwards. Example: a count of 3 on an empty list
            // gives panels 1, 2 and 3 with panel 1 selected. Zero or a negative count creates
            // nothing.
            for (int i = 0; i < this.NbOfPanelsToCreate; i++)
            {
                this.AddPanelExecute();
            }

            if (this.Panels != null && this.Panels.Any())
            {
                this.SelectedPanel = this.Panels.First();
            }
        }

        /// <summary>
        /// Initialize semiAuto mode for panels
        /// </summary>
        private void OnePanelPerFloorConfig()
        {
            // A single warning flag is shared by all panels, so the failure dialog appears at most
            // once.
            bool internalMessageBoxResult = false;

            // One panel is created per floor, even for floors without loads. Each iteration relies
            // on AddPanelExecute selecting the new panel, so the loads and the composition below
            // target it.
            foreach (var floor in this.Floors)
            {
                this.AddPanelExecute();

                List<LoadsProductViewModel> loads = new List<LoadsProductViewModel>();
                // Collects every load in the floor's domain into the list, which is filled in
                // place.
                LoadsCatalogViewModel.GetAllLoadsInDomain(loads, floor.Floor);

                foreach (var load in loads)
                {
                    // Each load is put into the new panel's drop zone, which also links it to that
                    // panel in the core model, and is then removed from the catalog.
                    this.AddLoadToLoadList(load);
                    this.RemoveDeviceFromCatalog(load);
                }

                // Composition runs immediately for each floor, while that floor's panel is still
                // selected.
                this.AddSemiAutomaticActuatorsForSelectedPanel();
            }

            // Panels are rebuilt from the core only after every floor has been composed, and
            // panels that existed before are rebuilt too.
            foreach (Domains.Panel panel in this.Panels)
            {
                panel.Actuators.Clear();
                panel.LoadsToConnect.Clear();
                panel.UpdatePanelFromCore(true);
                internalMessageBoxResult = this.ManageUnconnectedLoadsInSemiAutomaticDropZone(panel, internalMessageBoxResult);
            }

            // The first panel is selected at the end, not the last one created.
            if (this.Panels != null && this.Panels.Any())
            {
                this.SelectedPanel = this.Panels.First();
            }

            // The drop zone opened by StartConfExecute is closed again.
            this.SemiAutoZoneVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Initialize semiAuto mode for a single panel
        /// </summary>
        private void OnePanelForBuildingConfig()
        {
            bool internalMessageBoxResult = false;
            // A single new panel receives every load under the default building.
            this.AddPanelExecute();
            var domain = this.defaultBuilding;
            List<LoadsProductViewModel> loads = new List<LoadsProductViewModel>();
            // Loads are gathered from the whole default building domain instead of from one floor.
            LoadsCatalogViewModel.GetAllLoadsInDomain(loads, domain);

            foreach (var load in loads)
            {
                this.AddLoadToLoadList(load);
                this.RemoveDeviceFromCatalog(load);
            }

            // Only this panel is rebuilt from the core, unlike the per-floor mode, which rebuilds
            // every panel.
            this.AddSemiAutomaticActuatorsForSelectedPanel();
            this.SelectedPanel.Actuators.Clear();
            this.SelectedPanel.LoadsToConnect.Clear();
            this.SelectedPanel.UpdatePanelFromCore(true);

            // Loads the composition could not place go back to the catalog, with at most one
            // warning.
            internalMessageBoxResult = this.ManageUnconnectedLoadsInSemiAutomaticDropZone(this.SelectedPanel, internalMessageBoxResult);
            this.SemiAutoZoneVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Expanded change - main state change
        /// </summary>
        public void ActuatorsExpandStateUpdate(bool expanded)
        {
            // An expanded actuator always makes the overall state expanded. A collapse clears it
            // only when no actuator of the selected panel still shows details.
            if (expanded)
            {
                ActuatorsExpanded = true;
                return;
            }

            // A panel must be selected, and only its actuators are examined.
            bool anyOneExpanded = SelectedPanel.Actuators.Any(a => a.ShowDetails);
            ActuatorsExpanded = anyOneExpanded;
        }

        /// <summary>
        /// Expanded collapsed all details
        /// </summary>
        private void ActuatorsExpandExecute(bool state)
        {
            // The state is applied only to the selected panel's actuators; other panels keep their
            // own details state.
            foreach (var actuator in SelectedPanel.Actuators)
            {
                actuator.ShowDetails = state;
            }
        }

        /// <summary>
        /// Expanded init state
        /// </summary>
        public void ActuatorsExpandInitState()
        {
            // With no selected panel or no actuators, true is assigned without examining any
            // actuator; the first test already handles a null panel.
            if (SelectedPanel == null || SelectedPanel?.Actuators.Count == 0)
            {
                ActuatorsExpanded = true;
                return;
            }


            // Otherwise the state reflects whether any actuator shows details.
            ActuatorsExpanded = SelectedPanel.Actuators.Any(a => a.ShowDetails);
        }

        
        /// <summary>
        /// Command to sort by actautors name
        /// </summary>
        private void ActuatorsNameSortedExecute(bool alpha)
        {
            // The choice is stored so that ApplyCurrentOrder can repeat it after later rebuilds.
            _actuatorSortAlpha = alpha;
            _actuatorSortType = "ActuatorName";
            InternalActuatorsSort(_actuatorSortAlpha, _actuatorSortType);
        }

        /// <summary>
        /// Command to sort by actuators type
        /// </summary>
        private void ActuatorsTypeSortedExecute(bool alpha)
        {
            _actuatorSortAlpha = alpha;
            // ActuatorModel is the property name the natural sort reads for this order.
            _actuatorSortType = "ActuatorModel";
            InternalActuatorsSort(_actuatorSortAlpha, _actuatorSortType);
        }

        /// <summary>
        /// To be used when updating the view, used internally
        /// </summary>
        public void ApplyCurrentOrder()
        {
            // Uses the last stored direction and property; before any sort command has run, this
            // is ascending by ActuatorName.
            InternalActuatorsSort(_actuatorSortAlpha, _actuatorSortType);
        }

        /// <summary>
        /// Not named version of actuators sorting using natural sorting
        /// Master and extensions are sorted as one list
        /// </summary>
        private ObservableCollection<ActuatorViewModel> InternalFlatActuatorsSort(bool alpha, string property, ObservableCollection<ActuatorViewModel> actuators)
        {
            // The helper returns a List<object>, so each item is cast back to ActuatorViewModel
            // below, and the result goes into a new collection.
            List<object> sortedList = comparerHelper.NaturalSort(actuators, property);

            ObservableCollection<ActuatorViewModel> newCollection = new ObservableCollection<ActuatorViewModel>();
            // Descending order is made by inserting each sorted item at index 0, which reverses
            // the list. Example: sorted A, B, C becomes C, B, A.
            if (alpha == true)

                sortedList.ForEach(o => newCollection.Add((ActuatorViewModel)o));
            else

                sortedList.ForEach(o => newCollection.Insert(0, (ActuatorViewModel)o));

            return newCollection;
        }

        /// <summary>
        /// Separate all extensions into corresponding master unit collection and masters
        /// </summary>
        private static void SeparateMasterExtensionUnits(
            ObservableCollection<ActuatorViewModel> actuators,
            out ObservableCollection<ActuatorViewModel> masters,
            out IDictionary<int, ObservableCollection<ActuatorViewModel>> extensions)
        {
            // Both outputs are always created, so a null or empty input yields empty collections
            // rather than nulls.
            masters = new ObservableCollection<ActuatorViewModel>();
            extensions = new Dictionary<int, ObservableCollection<ActuatorViewModel>>();

            if (actuators != null)
            {
                foreach (ActuatorViewModel item in actuators)
                {
                    // master
                    if (item.Actuator.BusType != BusType.OptimusExtension)
                    {
                        // Anything that is not an Optimus extension counts as a master, and
                        // masters keep their input order.
                        masters.Add(item);
                        continue;
                    }

                    // extensions
                    ExtensionDevice extensionDevice = (ExtensionDevice)item.Actuator.PhysicalDevice;

                    ObservableCollection<ActuatorViewModel> listOfExtensions;
                    // Extensions are grouped by MasterId, each group keeping input order. Example:
                    // E1 and E2 of master 5 and E3 of master 8 give {5: [E1, E2], 8: [E3]}.
                    if (extensions.ContainsKey(extensionDevice.MasterId))
                    {
                        extensions.TryGetValue(extensionDevice.MasterId, out listOfExtensions);
                    }
                    else
                    {
                        listOfExtensions = new ObservableCollection<ActuatorViewModel>();
                        extensions.Add(extensionDevice.MasterId, listOfExtensions);
                    }

                    listOfExtensions?.Add(item);
                }
            }
        }

        /// <summary>
        /// Sorts the actuators of the selected panel, keeping extensions after their master
        /// </summary>
        private void InternalActuatorsSort(bool alpha, string property)
        {

            // Initial update removal when initilized
            if (SelectedPanel == null || (SelectedPanel != null && SelectedPanel.Actuators == null))
            {
                // Nothing happens until a panel with an actuator list is selected, which covers
                // calls made during construction.
                return;
            }

            // Masters and extensions are sorted separately so that each extension group can be
            // placed right after its master instead of being mixed in by name.
            SeparateMasterExtensionUnits(SelectedPanel.Actuators, out ObservableCollection<ActuatorViewModel> masters, out IDictionary<int, ObservableCollection<ActuatorViewModel>> extensions);

            ObservableCollection<ActuatorViewModel> mesa = InternalFlatActuatorsSort(alpha, property, masters);

            if (mesa == null)
            {
                return;
            }

            //if no extensions,  return actautors, as it is, we are done
            if (extensions.Count < 1)
            {
                // The panel's Actuators is replaced by the new sorted collection rather than
                // reordered in place; the extension case below does the same.
                SelectedPanel.Actuators = mesa;
                return;
            }
            //############## COMES HERE WHEN WE HAVE EXTENSIONS
            IDictionary<int, ObservableCollection<ActuatorViewModel>> eesa = new Dictionary<int, ObservableCollection<ActuatorViewModel>>();

            // Each master's extensions are sorted with the same direction and property as the
            // masters.
            foreach (KeyValuePair<int, ObservableCollection<ActuatorViewModel>> pair in extensions)
            {
                ObservableCollection<ActuatorViewModel> eesaCol = InternalFlatActuatorsSort(alpha, property, pair.Value);
                eesa.Add(pair.Key, eesaCol);
            }

            ObservableCollection<ActuatorViewModel> final = new ObservableCollection<ActuatorViewModel>();
            // Masters keep their sorted order, and each is followed by its own sorted extensions,
            // matched through the master's physical DeviceId. Example: masters B and A, with A's
            // extensions A.2 and A.1, sorted ascending give A, A.1, A.2, B.
            foreach (var o in mesa)
            {
                final.Add(o);

                // An extension group whose master is not in this panel's master list is never
                // copied into final, so it does not appear in the resulting list.
                if (o.Actuator != null && o.Actuator.PhysicalDevice != null && eesa.ContainsKey(o.Actuator.PhysicalDevice.DeviceId))
                {
                    ObservableCollection<ActuatorViewModel> tmp = null;
                    if (eesa.TryGetValue(o.Actuator.PhysicalDevice.DeviceId, out tmp))
                    {
                        if (tmp != null)
                        {
                            foreach (var e in tmp)
                            {
                                final.Add(e);
                            }
                        }
                    }
                }
            }

            // Assigning replaces the collection, so code that still holds the previous Actuators
            // instance no longer sees the panel's current list.
            SelectedPanel.Actuators = final;
        }

        /// <summary>
        /// Panels the collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void Panels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs on any add, remove or clear of Panels; the event details are ignored.
            this.ChooseCatalogVisibility();
            EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
        }

        private void ChooseCatalogVisibility()
        {
            // The catalog is shown only while at least one panel exists.
            if (this.Panels != null && this.Panels.Any())
            {
                this.CatalogVisibility = Visibility.Visible;
            }
            else
            {
                this.CatalogVisibility = Visibility.Collapsed;
            }
        }

        /************ DRAG AND DROP METHODS *************/
        public void AddLoadToLoadList(LoadsProductViewModel Device)
        {
            // Duplicates are ignored. A new load is both listed in the selected panel's drop zone
            // and linked to that panel in the core model; removing it from the catalog is left to
            // the caller.
            if (!this.SelectedPanel.LoadsToConnect.Contains(Device))
            {
                this.SelectedPanel.LoadsToConnect.Add(Device);
                PowerDesigner.SetPanel(Device.Load, this.SelectedPanel.DomainPanel);
            }
        }

        /// <summary>
        /// Remove device from current panel update catalog if needed
        /// </summary>
        /// <param name="channelClicked">The channel.</param>
        internal void RemoveDeviceFromChannel(ActuatorCatalog.ChannelContainer channelClicked)
        {
            // Connectors are always removed from the selected panel's domain, whichever panel the
            // channel belongs to.
            Domain domain = this.selectedPanel.DomainPanel;
            if (channelClicked != null)
            {
                if (channelClicked.Function != null)
                {
                    // Only the first panel connector of the function is deleted.
                    var pc = channelClicked.Function.GetPanelConnectors().FirstOrDefault();
                    if (pc != null)
                    {
                        PanelDesigner.DeletePanelConnector(domain, pc);
                    }
                }

                // LoadAdded is cleared even when the channel has no function. The load's own panel
                // link is not touched here, so callers first call AddDevicetoCatalog to clear it.
                channelClicked.LoadAdded = null;
            }
        }

        internal void RemoveDeviceFromCatalog(LoadsProductViewModel device)
        {
            // Only the catalog listing changes here; the load's panel link is set by
            // AddLoadToLoadList or AddDeviceToActuator.
            this.LoadsCatalog.RemoveDeviceFromCatalog(device);
        }

        internal void RemoveDeviceFromSemiAutoPanel(LoadsProductViewModel device)
        {
            // A null panel or list, or a load that is not in the drop zone, leaves everything
            // unchanged; otherwise the load leaves the zone and its core panel link is cleared.
            if (this.SelectedPanel != null)
            {
                if (this.SelectedPanel.LoadsToConnect != null)
                {
                    if (this.SelectedPanel.LoadsToConnect.Contains(device))
                    {
                        this.SelectedPanel.LoadsToConnect.Remove(device);
                        PowerDesigner.SetPanel(device.Load, null);
                    }
                }
            }
        }

        internal void AddDevicetoCatalog(LoadsProductViewModel device)
        {
            // The panel link is cleared first, so the load is unassigned in the core model when it
            // reappears in the catalog.
            PowerDesigner.SetPanel(device.Load, null);
            this.LoadsCatalog.AddDevice(device);
        }

        /// <summary>
        /// Connects a load to a channel of the selected panel. It clears any previous load, removes
        /// the function's old connector, links the load to the panel, and wires a new panel
        /// connector between the load and the channel's function.
        /// </summary>
        public void AddDeviceToActuator(LoadsProductViewModel device, ActuatorCatalog.ChannelContainer channel)
        {
            Domain domain = this.SelectedPanel.DomainPanel;
            // A load already on the channel loses its connector and its LoadAdded entry, but it is
            // not returned to the catalog here.
            if (channel.LoadAdded != null)
            {
                this.RemoveDeviceFromChannel(channel);
            }

            // Checked again because a channel can carry a function with a connector but no
            // LoadAdded, a case the previous step skips.
            if (channel.Function != null)
            {
                var pc = channel.Function.GetPanelConnectors().FirstOrDefault();
                if (pc != null)
                {
                    PanelDesigner.DeletePanelConnector(domain, pc);
                }
            }

            channel.LoadAdded = device;
            PowerDesigner.SetPanel(device.Load, domain);

            // A new connector is created in the panel domain and connected to the load first, then
            // to the function if one is found.
            PanelConnector panelConnector = PanelDesigner.CreatePanelConnector(domain);
            PowerDevice loadTemp = device.Load;
            PanelDesigner.CreateConnection(panelConnector, loadTemp);
            // The function is looked up again on the parent actuator by the channel's Identity. If
            // no function has that id, Function becomes null and the connector stays attached to
            // the load only.
            BusFunction tempBusFunction = channel.ParentActuator.Functions.FirstOrDefault(x => x.Id == channel.Identity);
            channel.Function = tempBusFunction;

            if (tempBusFunction != null)
            {
                PanelDesigner.CreateConnection(panelConnector, tempBusFunction);
            }
        }

        /// <summary>
        /// Update catalog - used when is changed the controller or system.
        /// </summary>
        public void UpdateCatalog(UpdateActuatorCatalogEventMessage e)
        {
            // Only the actuator catalog is refreshed; panels and loads are left as they are.
            this.ActuatorCatalogVM.InitializeProducts();
        }

        /// <summary>
        /// Update not connected loads used when reset all is clicked.
        /// Refresh the catalog and semiauto zone for not connected loads.
        /// </summary>
        public void UpdateNotConnectedLoads()
        {
            // UpdatePanelLoads reads the panel's drop zone, so a panel must be selected when this
            // runs.
            UpdatePanelLoads(SelectedPanel);
        }

        public void UpdateNotConnectedLoads(UpdateNotConnectedLoadsEventMessage e)
        {
            // Overload that serves as an event handler; the message content is not used.
            UpdateNotConnectedLoads(); 
        }
        #region DATAERROR_IMPLEMENTATION
        #region IDataErrorInfo Members

        /// <summary>
        /// Gets the <see cref="System.String"/> with the specified column name.
        /// </summary>
        /// <value>
        /// The <see cref="System.String"/>.
        /// </value>
        public string this[string columnName]
        {
            get
            {
                // An empty string means no error for the requested column.
                string error = string.Empty;

                // Any of these three properties triggers the same check on the panel count; other
                // columns always return no error.
                if (columnName == "LetMeDoIt" || columnName == "TakeFullControl" || columnName == "NbOfPanelsToCreate")
                {
                    // The count is checked only while TakeFullControl is on and LetMeDoIt is off;
                    // in any other mode the stored error is removed.
                    if (this.takeFullControl && !this.letMeDoIt)
                    {
                        // Valid counts are 1 to 20 inclusive, the same bound as
                        // AddPanelCanExecute. Example: 0 or 21 adds the NbOfPanelsToCreate entry,
                        // which disables StartConf until the count is corrected.
                        if (this.NbOfPanelsToCreate < 1 || this.NbOfPanelsToCreate > 20)
                        {
                            error = Resources_Controllers.txtAddressRange3;
                            this.AddErrorMessage("NbOfPanelsToCreate", error);
                            return error;
                        }
                    }

                    // Reached for a valid count or for any other mode, and it lifts the StartConf
                    // block.
                    this.RemoveErrorMessage("NbOfPanelsToCreate");
                }

                return error;
            }
        }

        /// <summary>
        /// Gets the messages.
        /// </summary>
        public Dictionary<string, string> Messages => this.messages;

        /// <summary>
        /// Gets the error.
        /// </summary>
        public string Error
        {
            // The object-level error is always null; errors are reported per property and
            // collected in Messages.
            get { return null; }
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message
        {
            get
            {
                if (this.messages != null && this.messages.Any())
                {
                    // Only the first stored message is shown. Since NbOfPanelsToCreate is the only
                    // key ever added, there is at most one.
                    return this.messages.FirstOrDefault().Value;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Determines whether valid.
        /// </summary>
        /// <returns>A value indicating whether valid.</returns>
        public bool IsValid()
        {
            // Same rule as StartConfCanExecute: valid only while no error is stored.
            return !this.messages.Any();
        }

        /// <summary>
        /// Add the error message to /Messages
        /// </summary>
        private void AddErrorMessage(string field, string error)
        {
            // An existing entry for the field is kept, not overwritten; both notifications fire
            // either way so bound views refresh.
            if (!this.Messages.ContainsKey(field))
            {
                this.Messages.Add(field, error);
            }

            this.OnPropertyChanged("Messages");
            this.OnPropertyChanged("Message");
        }

        /// <summary>
        /// Remove the error message from /Messages
        /// </summary>
        private void RemoveErrorMessage(string field)
        {
            // Removing a field that has no entry does nothing, but both notifications are still
            // raised, which happens on every successful validation.
            if (this.Messages.ContainsKey(field))
            {
                this.Messages.Remove(field);
            }

            this.OnPropertyChanged("Messages");
            this.OnPropertyChanged("Message");
        }
        #endregion

        #endregion
    }
}
