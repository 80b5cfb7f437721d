/*
 * Backs the design workspace. It keeps the installation to a single building and wraps that
 * building's floors in FloorViewModel objects. Its commands add, edit, reorder and delete floors,
 * place catalog products and solutions on the selected floor, delete or paste items and their
 * links, and create, edit and delete scenes and functional links. The constructor builds the floor
 * list and scene catalog, and LoadFloorProductsAndLinks must then be called to fill products,
 * links and scenes. SelectedFloor is the state most members share: commands act on it, and
 * switching it clears the parameters panel and refreshes links, names and the product search. Link
 * visibility comes from the eye toggle and from the checked link-filter categories, which are
 * saved in a project blob.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Common.Controls.OmegaProduct;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.AppPreferences.AppSettings;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Modules.Import;
using JaldeMex.Omega.Services.Controllers;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Services.CytezaTopology;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.ProjectManagement.UiState;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.Floor;
using JaldeMex.Omega.UI.Design.LinkFilters;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Scene;
using JaldeMex.Omega.UI.Design.Scene.Catalog;
using JaldeMex.Omega.UI.Design.Scene.Parameters;
using JaldeMex.Omega.UI.Design.Solution;
using JaldeMex.Omega.UI.Design.ThirdPartyDevice;
using JaldeMex.Omega.Common.Controls.Parameters;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.CommonProtocol;
using JaldeMex.Omega.UI.Design.Resources;
using NLog;

namespace JaldeMex.Omega.UI.Design
{
    public class DesignViewModel : NotifyPropertyChangedBase, IDisposable
    {
        /// <summary>
        /// Step in plan pixels that each catalog placement adds to the drop point on both axes, so
        /// repeated placements do not stack on top of each other. SetInitialFloorPosition subtracts
        /// the same step from the plan centre, so the first step lands exactly on the centre.
        /// </summary>
        private const int DoubleClickDeltaX = 12;
        private const int DoubleClickDeltaY = 12;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Shared across all instances: each constructor copies the current value into InstanceId
        /// and then increments it, so debug log lines from different view models can be told apart.
        /// </summary>
        private static int _instanceId = 0;
        private bool _disposed = false;

        // Internal DesignView state property

        public int InstanceId { get; set; }

        /// <summary>
        /// Copied from the project once and passed to the floor whenever a catalog device is
        /// placed.
        /// </summary>
        private readonly ProjectTypeEnum projectType;
        private Domain defaultBuilding;
        private readonly OmegaProject omegaProject;
        /// <summary>
        /// Project folder given to the floor information dialogs.
        /// </summary>
        private readonly string currentProjectPath;

        private bool isFloorLoading;
        public bool IsFloorLoading
        {
            get => isFloorLoading;
            set
            {
                if (isFloorLoading != value)
                {
                    isFloorLoading = value;
                    this.OnPropertyChanged("IsFloorLoading");
                }
            }
        }

        private readonly Installation installation;
        private readonly ObservableCollection<FloorViewModel> floors;
        private FloorViewModel selectedFloor;

        /// <summary>
        /// Created with the view model and only exposed read-only through MultifloorChannelVM, so
        /// the instance never changes.
        /// </summary>
        private readonly MultifloorChannelViewModel multifloorChannelVM = new MultifloorChannelViewModel();

        private ICommand addNewFloor;
        private ICommand editFloor;
        private ICommand deleteFloor;
        private ICommand moveUpFloor;
        private ICommand moveDownFloor;
        private ICommand addDeviceToMap;
        private ICommand hideShowLinks;

        /// <summary>
        /// Key of the open left panel. SetCatalogPanelOpen writes "1" and SetScenePanelOpen writes
        /// "2". CleanParametersView only empties the parameters panel while the value is "1".
        /// </summary>
        private string leftOpenMenu;

        public event EventHandler<NotificationToasterEventArgs> NotifyToast;

        public event EventHandler<EventArgs> NotifySceneParamChanged;

        public delegate void EmptyAndCloseParametersPanel();
        /// <summary>
        /// Set by the view. CleanParametersView calls it only when it is set and the catalog panel
        /// is open, so an unset callback is never invoked.
        /// </summary>
        public EmptyAndCloseParametersPanel OnEmptyAndCloseParametersPanel { get; set; }

        #region CopyPaste Objects

        private ICommand copySelectedItems;
        private ICommand pasteSelectedItems;
        private ICommand deleteSelectedItems;

        /// <summary>
        /// Paste buffers. CopyDevices reads the item list and CreateLinksOnCopiedObjects reads the
        /// link list. The paste command is enabled only when the item or zone list is non-empty.
        /// DeleteItems removes a deleted product from the item list by Id.
        /// </summary>
        private List<SelectableItem> selectedItemsForCopy = new List<SelectableItem>();
        private List<ZoneViewModel> selectedZonesForCopy = new List<ZoneViewModel>();
        private List<Tuple<Link, LinkMap>> selectedLinksForCopy = new List<Tuple<Link, LinkMap>>();

        /// <summary>
        /// The zone, link and scene helpers come from the constructor. The other services are
        /// resolved from the DI container each time an instance is built.
        /// </summary>
        private IConfigSettings configSettings;
        private IDesignZoneHelper designZoneHelper;
        private ILinkHelper linkHelper;
        private ISceneHelper sceneHelper;
        private ICytezaTopologyManager cytezaTopologyManager;
        private IImport import;
        private IDeviceHelper deviceHelper;
        private IControllerManager controllerManager;
        private IProductImageHelper productImageHelper;
        private IDialogService dialogService;

        #endregion CopyPaste Objects

        /// <summary>
        /// Starts as "no floors"; the Floors.CollectionChanged handler set up in the constructor
        /// keeps these flags in step with the floor count afterwards.
        /// </summary>
        private bool emptyFloorMessageVisibility = true;
        private bool floorImageVisibility = false;
        private bool multifloorChannelControlVisibility;

        #region Constructors and Destructors

        /// <summary>
        /// Resolves services, copies project settings and wires the visibility handler. Only when
        /// the project has an installation does it normalise buildings, build the floors and set up
        /// the scene catalog. Any exception there is logged and rethrown, so no half-built instance
        /// is returned. Products, links and scenes are not loaded here; LoadFloorProductsAndLinks
        /// does that later.
        /// </summary>
        public DesignViewModel(OmegaProject omegaProject, IDesignZoneHelper designZoneHelper, ILinkHelper linkHelper, ISceneHelper sceneHelper)
        {
            this.designZoneHelper = designZoneHelper;
            this.linkHelper = linkHelper;
            this.sceneHelper = sceneHelper;

            this.configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
            this.import = DIHelper.GetRequiredService<IImport>() as IImport;
            this.cytezaTopologyManager = DIHelper.GetRequiredService<ICytezaTopologyManager>() as ICytezaTopologyManager;
            this.deviceHelper = DIHelper.GetRequiredService<IDeviceHelper>() as IDeviceHelper;
            this.controllerManager = DIHelper.GetRequiredService<IControllerManager>() as IControllerManager;
            this.productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            // Post-increment: the first instance gets 0 and the next one 1.
            InstanceId = _instanceId++;

            _logger.Debug($"[{InstanceId}] constructor DesignViewModel()");

            this.omegaProject = omegaProject;
            // Raises ApplicationMode before the floor-switch handler is attached, so this
            // assignment has no side effects.
            ApplicationMode = this.configSettings.ApplicationMode;
            this.currentProjectPath = omegaProject.ProjectPath;
            projectType = omegaProject.Project.ProjectType;
            this.installation = omegaProject.Installation;
            floors = new ObservableCollection<FloorViewModel>();
            Scenes = new ObservableCollection<SceneViewModel>();

            EmptyFloorMessageVisibility = true;
            FloorImageVisibility = false;

            // An empty list shows the empty-floor message and hides the plan. Any other count
            // shows the plan and shows the multifloor channel control only from two floors up.
            // Example: going from 1 to 2 floors turns the control on. The empty branch leaves the
            // multifloor flag untouched, and DeleteFloorExecute sets it after removal.
            this.Floors.CollectionChanged += (sender, e) =>
                                             {
                                                 if (this.Floors.Count == 0)
                                                 {
                                                     this.EmptyFloorMessageVisibility = true;
                                                     this.FloorImageVisibility = false;
                                                 }
                                                 else
                                                 {
                                                     this.EmptyFloorMessageVisibility = false;
                                                     this.FloorImageVisibility = true;
                                                     this.MultifloorChannelControlVisibility = (Floors.Count > 1);
                                                 }
                                             };

            // Without an installation, building, floor and scene setup is skipped, but link filter
            // categories and Filtering still run on the empty floor list.
            if (this.installation != null)
            {
                try
                {
                    this.InitInstallation();
                    this.InitFloorList();
                    // The catalog is built only after the floor list exists. The Scenes
                    // subscription is made after the catalog exists, because the handler forwards
                    // every add and remove to it.
                    sceneCatalog = new SceneCatalogViewModel(this.installation);
                    this.sceneCatalog.PropertyChanged += SceneCatalog_PropertyChanged;
                    Scenes.CollectionChanged += Scenes_CollectionChanged;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Error while initializing design view.\n{ex}");

                    throw;
                }
            }

            // Categories must exist first: Filtering does nothing while LinkFilterCategories is
            // null.
            GetEveryLinkFilterCategory();
            // Attached only after InitFloorList has set SelectedFloor, so the initial selection
            // does not trigger parameter cleanup, link refresh, name display or search.
            PropertyChanged += OnPropertyChanged;

            // Refresh Floor Filters
            Filtering();

            // remove temporal device from single floor
            if (this.installation != null)
            {
                // Every installation bus device, except those whose catalog product id equals the
                // one excluded id, is passed by Id to a new DeviceCustomParameterHelper's
                // RemoveDevice. Devices that do not cast to BusDevice are skipped by the null
                // check.
                foreach (AbstractDevice abstractDevice in this.installation.GetDevices(DeviceType.BusDevice))
                {
                    BusDevice device = abstractDevice as BusDevice;
                    if (device != null && device.CatalogProduct.ProductId != "airzone.di6Flexa3App")
                    {
                        DeviceCustomParameterHelper helper = new DeviceCustomParameterHelper();
                        helper.RemoveDevice(abstractDevice.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the catalog selection into SelectedScene. A cleared selection gives null, and so
        /// does an item that is not a SceneViewModel, through the as cast. The compatibility check
        /// then runs with a null scene list, unlike the public CheckSceneCompatibility, which
        /// passes all scenes.
        /// </summary>
        private void SceneCatalog_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedCatalogItem")
            {
                if (this.sceneCatalog.SelectedCatalogItem != null)
                {
                    this.SelectedScene = this.sceneCatalog.SelectedCatalogItem as SceneViewModel;
                }
                else
                {
                    this.SelectedScene = null;
                }
                this.sceneHelper.CheckSceneCompatibility(this.SelectedScene, null, this.Floors.ToList(), this.SceneCatalog);
            }
        }

        /// <summary>
        /// Only Add and Remove reach the catalog; Reset, Replace and Move are ignored. This is why
        /// InitScenes empties Scenes one item at a time instead of calling Clear.
        /// </summary>
        private void Scenes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.SceneCatalog.AddScene(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.SceneCatalog.RemoveScene(e.OldItems);
                    break;
            }
        }

        /// <summary>
        /// Check if we select a different floor to clean the parameters view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // An empty property name is the WPF signal for "all properties changed", so it is
            // handled like a floor switch. The steps close the parameters panel, align the new
            // floor's link opacity and positions, push the remembered name visibility to it, and
            // re-run the last non-blank search so the highlights match the new floor's products.
            if (e.PropertyName == "SelectedFloor" || e.PropertyName == string.Empty)
            {
                this.CleanParametersView();
                this.UpdateMultifloorLinks();
                this.ShowNames(this.showNames);
                if (!string.IsNullOrWhiteSpace(productSearchKeyword))
                {
                    SearchProducts(productSearchKeyword);
                }
            }
        }

        #endregion

        #region Properties

        public double MinimumZoomForScreenshots
        {
            get
            {
                return this.minimumZoomForScreenshots;
            }
            set
            {
                if (this.minimumZoomForScreenshots != value)
                {
                    this.minimumZoomForScreenshots = value;
                    this.OnPropertyChanged("MinimumZoomForScreenshots");
                }
            }
        }

        private double minimumZoomForScreenshots;

        public object SelectedExpander
        {
            get
            {
                return this.selectedExpander;
            }
            set
            {
                if (this.selectedExpander != value)
                {
                    this.selectedExpander = value;
                    OnPropertyChanged("SelectedExpander");
                }
            }
        }

        private object selectedExpander;

        #region Floor Management

        public bool EmptyFloorMessageVisibility
        {
            get
            {
                return this.emptyFloorMessageVisibility;
            }

            set
            {
                if (this.emptyFloorMessageVisibility != value)
                {
                    this.emptyFloorMessageVisibility = value;
                    OnPropertyChanged("EmptyFloorMessageVisibility");
                }
            }
        }

        private bool isEyechecked = false;

        /// <summary>
        /// Written by HideShowLinksExecute. It is passed to every placement and paste call on the
        /// floor, and pasted links get CanShow set to its inverse.
        /// </summary>
        public bool IsEyeChecked
        {
            get
            {
                return this.isEyechecked;
            }

            set
            {
                if (this.isEyechecked != value)
                {
                    this.isEyechecked = value;
                    OnPropertyChanged("IsEyeChecked");
                }
            }
        }


        public bool FloorImageVisibility
        {
            get
            {
                return this.floorImageVisibility;
            }

            set
            {
                if (this.floorImageVisibility != value)
                {
                    this.floorImageVisibility = value;
                    OnPropertyChanged("FloorImageVisibility");
                }
            }
        }

        public bool MultifloorChannelControlVisibility
        {
            get
            {
                return this.multifloorChannelControlVisibility;
            }

            set
            {
                if (this.multifloorChannelControlVisibility != value)
                {
                    this.multifloorChannelControlVisibility = value;
                    OnPropertyChanged("MultifloorChannelControlVisibility");
                }
            }
        }

        #endregion Floor Management

        #endregion Floor Management

        #region Command Add New Floor

        /// <summary>
        /// Every command property creates its DelegateCommand on first read and caches it in the
        /// backing field, so bindings always get the same instance.
        /// </summary>
        public ICommand AddNewFloor
        {
            get { return this.addNewFloor ?? (this.addNewFloor = new DelegateCommand(this.AddNewFloorExecute)); }
        }

        #endregion

        #region Command Edit Floor

        public ICommand EditFloor
        {
            get
            {
                return this.editFloor ??
                       (this.editFloor = new DelegateCommand<FloorViewModel>(this.EditFloorExecute));
            }
        }

        #endregion

        #region Command Delete Floor

        public ICommand DeleteFloor
        {
            get
            {
                return this.deleteFloor ??
                       (this.deleteFloor = new DelegateCommand<FloorViewModel>(this.DeleteFloorExecute));
            }
        }

        #endregion

        #region Command Hide Show Links

        /// <summary>
        /// Typed on bool, so the binding must supply a boolean parameter; it becomes IsEyeChecked.
        /// </summary>
        public ICommand HideShowLinks
        {
            get
            {
                return this.hideShowLinks ??
                    (this.hideShowLinks = new DelegateCommand<bool>(this.HideShowLinksExecute));
            }
        }

        #endregion

        public string LeftOpenMenu
        {
            get
            {
                return this.leftOpenMenu;
            }
            set
            {
                if (this.leftOpenMenu != value)
                {
                    this.leftOpenMenu = value;
                    OnPropertyChanged("LeftOpenMenu");
                }
            }
        }

        #region Management of floors

        /// <summary>
        /// The only building kept by InitInstallation. Floors are created under it and looked up
        /// among its children when deleted.
        /// </summary>
        public Domain DefaultBuilding => this.defaultBuilding;

        public ObservableCollection<FloorViewModel> Floors => floors;

        /// <summary>
        /// The setter ignores an unchanged value. Any real change raises SelectedFloor, which the
        /// instance's own handler turns into panel cleanup, link refresh, name display and search
        /// refresh. EditFloorExecute sets it to null and back to force that.
        /// </summary>
        public FloorViewModel SelectedFloor
        {
            get
            {
                return selectedFloor;
            }

            set
            {
                if (selectedFloor != value)
                {
                    this.selectedFloor = value;
                    this.OnPropertyChanged("SelectedFloor");
                }
            }
        }

        #region Command Add Device To Map

        public ICommand AddDeviceToMap
        {
            get
            {
                return addDeviceToMap ?? (addDeviceToMap =
                           new DelegateCommand<CatalogProductViewModel>(this.AddDeviceToMapExecute));
            }
        }

        #endregion

        #region CopyPaste Accessor

        #region Command Copy Selected Items

        public ICommand CopySelectedItems
        {
            get
            {
                return copySelectedItems ??
                       (copySelectedItems = new DelegateCommand(this.CopySelectedItemsExecute, this.CopySelectedItemsCanExecute));
            }
        }

        #endregion

        #region Command Paste Selected Items

        public ICommand PasteSelectedItems
        {
            get
            {
                return pasteSelectedItems ??
                       (pasteSelectedItems = new DelegateCommand(this.PasteSelectedItemsExecute, this.PasteSelectedItemsCanExecute));
            }
        }

        public bool PasteInProgress { get; set; }

        #endregion

        #region Command Delete Selected Items

        public ICommand DeleteSelectedItems
        {
            get
            {
                return deleteSelectedItems ??
                       (deleteSelectedItems = new DelegateCommand(this.DeleteSelectedItemsExecute, this.DeleteSelectedItemsCanExecute));
            }
        }

        #endregion

        #endregion


        #endregion

        #region "Display" ToggleButton Props

        /// <summary>
        /// Set only by ApplyDisplay. Placement and paste calls read it, and pasted products get
        /// 16-pixel icons while it is true.
        /// </summary>
        public bool IsZoomOut { get; private set; }

        #endregion

        #region "Multifloor Link" Accessor

        public MultifloorChannelViewModel MultifloorChannelVM => multifloorChannelVM;

        #endregion

        #region Copied Objects Accessor

        /// <summary>
        /// The setter raises a change only when a different list instance is assigned. Adding to or
        /// removing from the current list, as DeleteItems does, raises nothing.
        /// </summary>
        public List<SelectableItem> SelectedItemsForCopy
        {
            get { return selectedItemsForCopy; }
            set
            {
                if (selectedItemsForCopy != value)
                {
                    selectedItemsForCopy = value;
                    OnPropertyChanged("SelectedItemsForCopy");
                }
            }
        }

        public List<ZoneViewModel> SelectedZonesForCopy
        {
            get { return selectedZonesForCopy; }
            set
            {
                if (selectedZonesForCopy != value)
                {
                    selectedZonesForCopy = value;
                    OnPropertyChanged("SelectedZonesForCopy");
                }
            }
        }

        public List<Tuple<Link, LinkMap>> SelectedLinksForCopy
        {
            get { return selectedLinksForCopy; }
            set
            {
                if (selectedLinksForCopy != value)
                {
                    selectedLinksForCopy = value;
                    OnPropertyChanged("SelectedLinksForCopy");
                }
            }
        }

        /// <summary>
        /// Each pair links a product pasted by CopyDevices to the Id of the device or load it was
        /// copied from. CreateLinksOnCopiedObjects uses these Ids to map the original link members
        /// onto the copies. Both lists must be assigned before pasting, because this class only
        /// adds to them.
        /// </summary>
        public List<Tuple<ProductViewModel, int>> CopiedBuses { get; set; }
        public List<Tuple<ProductViewModel, int>> CopiedLoads { get; set; }

        #endregion


        #region Scenes Accessor

        public ObservableCollection<SceneViewModel> Scenes { get; }

        public SceneViewModel SelectedScene
        {
            get { return selectedScene; }
            set
            {
                if (selectedScene != value)
                {
                    selectedScene = value;
                    OnPropertyChanged("SelectedScene");
                }
            }
        }

        /// <summary>
        /// Created in the constructor when an installation exists. SceneCatalog_PropertyChanged is
        /// subscribed only to that first instance, so a catalog assigned here later does not feed
        /// SelectedScene.
        /// </summary>
        public SceneCatalogViewModel SceneCatalog
        {
            get
            {
                return sceneCatalog;
            }
            set
            {
                if (sceneCatalog != value)
                {
                    sceneCatalog = value;
                    this.OnPropertyChanged("SceneCatalog");
                }
            }
        }

        private SceneViewModel selectedScene;
        private SceneCatalogViewModel sceneCatalog;

        #endregion Scenes Accessor

        public double FloorXPosition { get; set; }

        public double FloorYPosition { get; set; }

        private ApplicationMode applicationMode;

        public ApplicationMode ApplicationMode
        {
            get
            {
                return this.applicationMode;
            }
            set
            {
                if (this.applicationMode != value)
                {
                    this.applicationMode = value;
                    this.OnPropertyChanged("ApplicationMode");
                }
            }
        }

        public DesignView View { get; set; }

        /// <summary>
        /// Read from the global preferences on every access and never cached.
        /// </summary>
        public bool DesignDebugPanelEnabled => JaldeMex.Omega.AppPreferences.AppSettings.Preferences.Instance.Infos.DesignDebugPanelEnabled;

        #region Mouse props

        private string productSearchKeyword;
        private Point mouseOnWorkspace;
        private Point scrollOnWorkspace;
        private Point mouseOnDesignCanvas;

        public Point MouseOnWorkspace
        {
            get { return this.mouseOnWorkspace; }
            set
            {
                if (this.mouseOnWorkspace != value)
                {
                    this.mouseOnWorkspace = value;
                    this.OnPropertyChanged("MouseOnWorkspace");
                }
            }
        }

        public Point ScrollOnWorkspace
        {
            get { return this.scrollOnWorkspace; }
            set
            {
                if (this.scrollOnWorkspace != value)
                {
                    this.scrollOnWorkspace = value;
                    this.OnPropertyChanged("ScrollOnWorkspace");
                }
            }
        }

        public Point MouseOnDesignCanvas
        {
            get { return this.mouseOnDesignCanvas; }
            set
            {
                if (this.mouseOnDesignCanvas != value)
                {
                    this.mouseOnDesignCanvas = value;
                    this.OnPropertyChanged("MouseOnDesignCanvas");
                }
            }
        }

        private Thickness designCanvasMargin;
        public Thickness DesignCanvasMargin
        {
            get { return designCanvasMargin; }
            set
            {
                if (this.designCanvasMargin != value)
                {
                    this.designCanvasMargin = value;
                    OnPropertyChanged("DesignCanvasMargin");
                }
            }
        }

        private string errorMessage;

        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                if (this.errorMessage != value)
                {
                    this.errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }
        }

        #endregion Mouse props

        #region DrawingRectangleProperties

        /// <summary>
        /// Public state for rectangle drawing. No member of this class reads it.
        /// </summary>
        private Domain mouseDomain;

        public Domain MouseDomain
        {
            get { return mouseDomain; }
            set
            {
                if (mouseDomain != value)
                {
                    mouseDomain = value;
                    OnPropertyChanged("MouseDomain");
                }
            }
        }

        private bool drawingRectangleRoom;

        public bool DrawingRectangleRoom
        {
            get { return drawingRectangleRoom; }
            set
            {
                if (drawingRectangleRoom != value)
                {
                    drawingRectangleRoom = value;
                    OnPropertyChanged("DrawingRectangleRoom");
                }
            }
        }

        #endregion DrawingRectangleProperties

        private bool isCanvasShadowEnabled = true;

        public bool IsCanvasShadowEnabled
        {
            get { return isCanvasShadowEnabled; }
            set
            {
                if (isCanvasShadowEnabled != value)
                {
                    isCanvasShadowEnabled = value;
                    OnPropertyChanged("IsCanvasShadowEnabled");
                }
            }
        }

        /// <summary>
        /// Delegates to the settings on every read, so it always shows the current configuration.
        /// </summary>
        public bool IsCBusOrIntegratorVersion => configSettings.IsCBusOrIntegratorVersion;

        #region Init Methods

        /// <summary>
        /// Enforces a single building. With more than one building, every building whose name
        /// differs from the localised default is deleted. With none left, a default is created and
        /// the installation saved. The first remaining building becomes defaultBuilding. Example:
        /// [default, B2] keeps only the default. [B1, B2] with no default name deletes both, finds
        /// zero and creates a fresh default.
        /// </summary>
        private void InitInstallation()
        {
            if (installation == null)
            {
                this.dialogService.ShowDialog(JaldeMex.Omega.UI.Design.Resources.Resources_Design.errorInitInstallation, false);
            }
            else
            {
                // If multiple buildings, restore mono-building
                if (installation.GetBuildings().Count > 1)
                {
                    Console.WriteLine("Clear building DataBase");

                    // Iterates over a copy from ToList because DeleteBuilding changes the building
                    // collection during the loop.
                    foreach (var b in installation.GetBuildings().ToList())
                    {
                        if (b.Name != Resources_Design.defaultBuildingName)
                        {
                            InstallationDesigner.DeleteBuilding(installation, b);
                        }
                    }
                }

                if (installation.GetBuildings().Count == 0)
                {
                    Console.WriteLine("Create default building on DataBase");

                    InstallationDesigner.CreateBuilding(installation, Resources_Design.defaultBuildingName, null);
                    installation.Save();
                }

                this.defaultBuilding = installation.GetBuildings().First();
            }
        }

        /// <summary>
        /// Wraps every domain returned by GetAllChildren whose DomainType is Floor, created with
        /// false as the last constructor argument, unlike NewFloor. The selection restores the
        /// project's CurrentFloorId if a floor matches, otherwise the first floor. When the
        /// building has no children, SelectedFloor keeps its default null.
        /// </summary>
        private void InitFloorList()
        {
            if (this.defaultBuilding.GetChildren().Count != 0)
            {
                foreach (Domain floor in DomainDesigner.GetAllChildren(this.defaultBuilding))
                {
                    if (floor.DomainType == DomainType.Floor)
                    {
                        var floorViewModel = new FloorViewModel(floor, this.omegaProject, this.designZoneHelper, this.linkHelper, false) { ShowNames = this.showNames };
                        this.Floors.Add(floorViewModel);
                    }
                }

                if (this.Floors.Any())
                {
                    FloorViewModel floorFound = this.Floors.FirstOrDefault(f => f.Id.Equals(this.omegaProject.Project.CurrentFloorId));
                    this.SelectedFloor = floorFound ?? this.Floors.First();
                }
                else
                {
                    this.SelectedFloor = null;
                }
            }
        }

        /// <summary>
        /// Order matters. Each floor first loads its products and links. InitMultifloorLinksList
        /// then needs GetAllProducts across all floors, UpdateMultifloorLinks aligns the selected
        /// floor's links, and InitScenes last matches scene members to channels of the loaded
        /// products.
        /// </summary>
        public void LoadFloorProductsAndLinks()
        {
            foreach (FloorViewModel floor in this.Floors)
            {
                floor.UpdateProductsAndLinks();
            }

            InitMultifloorLinksList();
            this.UpdateMultifloorLinks();

            InitScenes();
        }

        public void SetCatalogPanelOpen()
        {
            // "1" is the only value CleanParametersView reacts to.
            this.LeftOpenMenu = "1";
        }

        public void SetScenePanelOpen()
        {
            this.LeftOpenMenu = "2";
        }

        /// <summary>
        /// Combines floors with Enumerable.Union, which drops elements that compare equal, and
        /// builds a new collection for each floor. The result is a fresh collection, so changing it
        /// never changes a floor. Example: floors holding 3 and 2 distinct products give 5. No
        /// floors give an empty collection.
        /// </summary>
        public ObservableCollection<ProductViewModel> GetAllProducts()
        {
            ObservableCollection<ProductViewModel> products = new ObservableCollection<ProductViewModel>();

            foreach (FloorViewModel floor in this.Floors)
            {
                products = new ObservableCollection<ProductViewModel>(products.Union(floor.GetAllProducts()));
            }

            return products;
        }

        /// <summary>
        /// Standard dispose pattern: all cleanup is in Dispose(bool), and finalization is
        /// suppressed once it has run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Hands the building, every product and every floor to the link helper, with a new empty
        /// dictionary. Then it gives the selected floor's links that floor's link opacity. Nothing
        /// happens to opacity when no floor is selected.
        /// </summary>
        private void InitMultifloorLinksList()
        {
            this.linkHelper.InitializeLinks(this.defaultBuilding, this.GetAllProducts(), this.Floors.ToList(), new Dictionary<int, LinkViewModel>());

            if (this.SelectedFloor != null)
            {
                foreach (LinkViewModel link in this.SelectedFloor.Links)
                {
                    if (link.Opacity != this.SelectedFloor.SelectedLinkOpacityForFloor)
                    {
                        link.Opacity = this.SelectedFloor.SelectedLinkOpacityForFloor;
                    }
                }
            }
        }

        /// <summary>
        /// For the selected floor, each link takes the floor's opacity and the X/Y the core link
        /// stores for this floor. Links the helper reports as removable are collected and removed
        /// after the loop, because removing from Links inside the foreach would break the
        /// enumeration.
        /// </summary>
        private void UpdateMultifloorLinks()
        {
            if (this.SelectedFloor != null)
            {
                List<LinkViewModel> linksToBeRemoved = new List<LinkViewModel>();
                foreach (LinkViewModel link in this.SelectedFloor.Links)
                {
                    if (link.Opacity != this.SelectedFloor.SelectedLinkOpacityForFloor)
                    {
                        link.Opacity = this.SelectedFloor.SelectedLinkOpacityForFloor;
                    }

                    LinkMap linkMap = link.CoreLink.GetMap(this.SelectedFloor.Floor);
                    link.X = linkMap.X;
                    link.Y = linkMap.Y;

                    // check if the link have to be removed from the floor
                    if (this.linkHelper.IsLinkToBeRemoved(link))
                    {
                        linksToBeRemoved.Add(link);
                    }
                }

                foreach (LinkViewModel link in linksToBeRemoved)
                {
                    this.SelectedFloor.Links.Remove(link);
                }
            }
        }

        #endregion

        #region Command Methods

        #region AddNewFloorExecute

        /// <summary>
        /// Refuses once the floor count reaches configSettings.MaxFloors; with a limit of 5, the
        /// sixth attempt shows a warning and returns. The dialog gets the existing floor names.
        /// After OK, the new floor is appended and selected, and the placement start point is reset
        /// to its plan centre.
        /// </summary>
        private void AddNewFloorExecute()
        {
            if (this.Floors.Count >= this.configSettings.MaxFloors)
            {
                this.dialogService.ShowDialog(Resources_Design.MsgMaxFloors, true, Resources_Design.titleMaxFloors, DialogServiceButtons.Ok, DialogServiceIcon.Warning);
                return;
            }

            FloorInformation newFloorDialog = new FloorInformation(this.currentProjectPath, this.Floors.ToList().Select(f => f.Name));

            this.dialogService.ShowDialog(newFloorDialog, newFloorDialog.ViewModel, true, Resources_Design.titleFloorInformationModalNewFloor);
            if (newFloorDialog.ViewModel.ButtonResult == DialogButtonResult.Ok)
            {
                this.NewFloor(newFloorDialog.ViewModel);
                // NewFloor appends, so Last is the floor just created. Selecting it runs the
                // floor-switch handling.
                this.SelectedFloor = this.Floors.Last();

                this.MultifloorChannelControlVisibility = (Floors.Count > 1);

                // Must run after the selection change, because SetInitialFloorPosition reads the
                // selected floor's plan size.
                this.SetInitialFloorPosition();
            }
            newFloorDialog = null;
        }

        /// <summary>
        /// Creates the core child under the building with the trimmed name, stores the description
        /// only when not null, stores the plan bytes and a shape string of the origin point, and
        /// commits with ModifyDomain. It then appends the view model. When a controller device
        /// exists, its scene and power-constraint programming states are set to false.
        /// </summary>
        public void NewFloor(FloorInformationViewModel floorInformationViewModel)
        {
            // Falls back to the first building when defaultBuilding was never set, for example
            // when the constructor had no installation to initialise.
            if (this.defaultBuilding == null)
            {
                this.defaultBuilding = installation.GetBuildings().First();
            }

            Domain newCoreFloor = DomainDesigner.CreateChild(this.defaultBuilding, floorInformationViewModel.Name.Trim(), null);

            // Mandatory: use ViewModel from this class, to have the new object
            if (floorInformationViewModel.Description != null)
            {
                newCoreFloor.Description = floorInformationViewModel.Description.Trim();
            }

            newCoreFloor.SetImage(floorInformationViewModel.Plan);
            newCoreFloor.Shape = (new Point(0, 0)).ToString();
            DomainDesigner.ModifyDomain(newCoreFloor);

            this.Floors.Add(new FloorViewModel(newCoreFloor, this.omegaProject, this.designZoneHelper, this.linkHelper, true) { ShowNames = this.showNames });

            BusDevice controllerDevice = this.controllerManager.GetControllerDevice();
            if (controllerDevice == null)
            {
                return;
            }
            BusDeviceDesigner.SetBusState(controllerDevice, BusDeviceBusState.ApplySceneProgramming | BusDeviceBusState.ApplyPowerConstraintsProgramming, false);
        }

        #endregion AddNewFloorExecute

        /// <summary>
        /// Smallest plan size that still holds the floor-level content. Products count by their X/Y
        /// only, with icon size ignored. Zones count by their far corner. Both values are rounded
        /// up before the int cast. Example: a product at (120.2, 40) and a zone at X 100, width
        /// 50.5, Y 10, height 80 give 151 × 90. An empty floor gives 0 × 0.
        /// </summary>
        private System.Drawing.Size GetMinimalFloorSize(FloorViewModel floorToEdit)
        {
            double maxX = 0;
            double maxY = 0;
            foreach (ProductViewModel product in floorToEdit.Products)
            {
                maxX = Math.Max(maxX, product.X);
                maxY = Math.Max(maxY, product.Y);
            }
            foreach (ZoneViewModel zone in floorToEdit.Zones)
            {
                maxX = Math.Max(maxX, zone.X + zone.Width);
                maxY = Math.Max(maxY, zone.Y + zone.Height);
            }
            maxX = Math.Ceiling(maxX);
            maxY = Math.Ceiling(maxY);

            return new System.Drawing.Size((int)maxX, (int)maxY);
        }

        #region EditFloorExecute

        /// <summary>
        /// Gives the dialog the minimal size that the current products and zones need. After OK, it
        /// applies the changes and sets SelectedFloor to null and back. The setter ignores an
        /// unchanged value, and the two changes make the floor-switch handling run on the edited
        /// floor.
        /// </summary>
        private void EditFloorExecute(FloorViewModel floorToEdit)
        {
            FloorInformation editFloorDialog = new FloorInformation(this.currentProjectPath, this.floors.ToList().Select(f => f.Name), floorToEdit);

            var minimalSize = GetMinimalFloorSize(floorToEdit);
            editFloorDialog.ViewModel.MinimalFloorSize = minimalSize;

            this.dialogService.ShowDialog(editFloorDialog, editFloorDialog.ViewModel, true, Resources_Design.titleFloorInformationModalEditFloor);
            if (editFloorDialog.ViewModel.ButtonResult == DialogButtonResult.Ok)
            {
                this.UpdateFloor(floorToEdit, editFloorDialog.ViewModel);
                this.SelectedFloor = null;
                this.SelectedFloor = floorToEdit;
            }
        }

        /// <summary>
        /// Updates the view model, with the plan bytes turned into a bitmap by the import service,
        /// and the core domain with the same trimmed values, then commits with ModifyDomain.
        /// </summary>
        public void UpdateFloor(FloorViewModel floorToEdit, FloorInformationViewModel floorInformationViewModel)
        {
            floorToEdit.Name = floorInformationViewModel.Name.Trim();
            floorToEdit.Description = floorInformationViewModel.Description?.Trim();
            floorToEdit.Plan = this.import.ByteArrayToBitmapImage(floorInformationViewModel.Plan);

            floorToEdit.Floor.Name = floorInformationViewModel.Name.Trim();
            floorToEdit.Floor.Description = floorInformationViewModel.Description?.Trim();
            floorToEdit.Floor.SetImage(floorInformationViewModel.Plan);

            DomainDesigner.ModifyDomain(floorToEdit.Floor);
        }

        #endregion

        #region MoveUpFloor

        public ICommand MoveUpFloor
        {
            get
            {
                return this.moveUpFloor ??
                       (this.moveUpFloor = new DelegateCommand<FloorViewModel>(this.MoveUpFloorExecute, this.MoveUpFloorCanExecute));
            }
        }

        #endregion

        #region MoveDownFloor

        public ICommand MoveDownFloor
        {
            get
            {
                return this.moveDownFloor ?? (this.moveDownFloor = new DelegateCommand<FloorViewModel>(this.MoveDownFloorExecute, this.MoveDownFloorCanExecute));
            }
        }

        #endregion

        #region MoveUpFloorExecute

        private int GetFloorIndex(FloorViewModel floor)
        {
            // Compares by reference. A floor that is not in the list gives -1.
            return this.Floors.ToList().FindIndex(fl => fl == floor);
        }

        /// <summary>
        /// Does not check bounds itself; it relies on MoveUpFloorCanExecute having rejected index 0
        /// and -1, because MovefloorUp reads the entry before the given index.
        /// </summary>
        private void MoveUpFloorExecute(FloorViewModel floor)
        {
            int floorIndex = GetFloorIndex(floor);
            this.MovefloorUp(floorIndex);
        }

        /// <summary>
        /// True only from index 1 up. The first floor, at index 0, and a floor that is not in the
        /// list, at index -1, both give false.
        /// </summary>
        private bool MoveUpFloorCanExecute(FloorViewModel floor)
        {
            bool canMoveUp = false;
            int index = GetFloorIndex(floor);
            if (index - 1 >= 0)
            {
                canMoveUp = true;
            }

            return canMoveUp;
        }

        /// <summary>
        /// Reorders the core model first and then mirrors the change in the observable list, so
        /// both orders stay the same. Example: [A, B, C] with index 2 places C before B in the
        /// model and turns the list into [A, C, B].
        /// </summary>
        private void MovefloorUp(int floorIndex)
        {
            FloorViewModel previous = this.Floors[floorIndex];
            FloorViewModel upper = this.Floors[floorIndex - 1];

            DomainDesigner.MoveBefore(previous.Floor, upper.Floor);

            this.Floors.Move(floorIndex, floorIndex - 1);
        }

        #endregion

        #region MoveDownFloorToMove

        /// <summary>
        /// Checks the bounds again before moving. For the last floor, index + 1 equals Count and
        /// nothing happens.
        /// </summary>
        private void MoveDownFloorExecute(FloorViewModel floor)
        {
            var floors = this.Floors.ToList();
            int floorIndex = floors.FindIndex(fl => fl == floor);
            if (floorIndex + 1 < floors.Count)
            {
                this.MovefloorDown(floorIndex);
            }
        }

        private bool MoveDownFloorCanExecute(FloorViewModel floor)
        {
            bool canMoveDown = false;
            var floors = this.Floors.ToList();
            int index = floors.FindIndex(fl => fl == floor);
            if (index + 1 < floors.Count)
            {
                canMoveDown = true;
            }

            return canMoveDown;
        }

        /// <summary>
        /// Same two-step reorder as MovefloorUp, downward. Example: [A, B, C] with index 0 places A
        /// after B and gives [B, A, C].
        /// </summary>
        private void MovefloorDown(int floorIndex)
        {
            FloorViewModel previous = this.Floors[floorIndex];
            FloorViewModel lower = this.Floors[floorIndex + 1];

            DomainDesigner.MoveAfter(previous.Floor, lower.Floor);

            this.Floors.Move(floorIndex, floorIndex + 1);
        }

        #endregion

        #region DeleteFloorExecute

        /// <summary>
        /// Runs only after an OK confirmation. The multifloor flag is set here because the
        /// collection handler leaves it alone when the last floor is removed.
        /// </summary>
        private void DeleteFloorExecute(FloorViewModel item)
        {
            if (this.dialogService.ShowDialog(string.Format(Resources_Design.msgFloorInformationModalDeleteFloor, item.Name), true,
                    Resources_Design.titleFloorInformationModalDeleteFloor, DialogServiceButtons.OKCancel, DialogServiceIcon.Warning) == UserInputResult.OK)
            {
                this.RemoveFloor(item);
                this.MultifloorChannelControlVisibility = (Floors.Count > 1);
            }
        }

        /// <summary>
        /// Window closing and scene cleanup run first, while the floor's products and links still
        /// exist. Core link Ids are captured before the floor leaves Floors. Links with those Ids
        /// are then removed from every remaining floor, because one core link can appear on several
        /// floors. The core domain is deleted last, and the removed floor updates its hybrid
        /// module.
        /// </summary>
        public void RemoveFloor(FloorViewModel item)
        {
            ObservableCollection<ProductViewModel> products = item.GetAllProducts();
            CloseWindows(products);
            CloseWindows(item.Links);
            this.RemoveAllProductsFromScene(products);

            var coreLinkIds = item.Links.Select(l => l.CoreLink.Id).ToList();

            // Remove the floor from UI
            this.Floors.Remove(item);

            BusDevice controllerDevice = this.controllerManager.GetControllerDevice();
            if (controllerDevice != null)
            {
                BusDeviceDesigner.SetBusState(controllerDevice, BusDeviceBusState.ApplySceneProgramming | BusDeviceBusState.ApplyPowerConstraintsProgramming, false);
            }

            // An empty list clears the selection. Otherwise only a null selection falls back to
            // the first floor; any other current selection is kept.
            if (this.Floors.Count == 0)
            {
                this.SelectedFloor = null;
            }
            else if (this.SelectedFloor == null)
            {
                this.SelectedFloor = this.Floors.First();
            }

            // clean links from other floors
            foreach (var floor in this.Floors)
            {
                // Iterates over a copy because matching links are removed from floor.Links inside
                // the loop.
                var links = new List<LinkViewModel>(floor.Links);
                foreach (LinkViewModel link in links)
                {
                    int linkId = link.CoreLink.Id;
                    if (coreLinkIds.Contains(linkId))
                    {
                        CloseWindows(link);
                        floor.Links.Remove(link);
                    }
                }
            }

            // Delete the core element
            foreach (Domain floor in DomainDesigner.GetAllChildren(this.defaultBuilding))
            {
                // Core floors are matched by Id, and the search stops at the first match.
                if (floor.Id == item.Id)
                {
                    DomainDesigner.DeleteChild(this.defaultBuilding, floor);
                    break;
                }
            }

            item.AddOrRemoveHybridModule();
        }

        #endregion

        #endregion


        #region Drag and Drop into Workspace

        /// <summary>
        /// PixelWidth and PixelHeight are integers, so the division rounds down. Example: a 1001 ×
        /// 600 plan gives (488, 288), and the next placement step of 12 moves it to (500, 300), the
        /// centre.
        /// </summary>
        private void SetInitialFloorPosition()
        {
            this.FloorXPosition = this.SelectedFloor.Plan.PixelWidth / 2 - DoubleClickDeltaX;
            this.FloorYPosition = this.SelectedFloor.Plan.PixelHeight / 2 - DoubleClickDeltaY;
        }


        #region Methodes for multifloor channel control

        /// <summary>
        /// Does nothing without a selected floor or device. Each call advances the shared drop
        /// point by 12 px on each axis, but only while that leaves more than 2 px to the plan edge.
        /// Example: on a 1000 px wide plan, X 980 becomes 992, because 994 &lt; 1000. The next call
        /// stays at 992, because 1006 is not less than 1000.
        /// </summary>
        private void AddDeviceToMapExecute(CatalogProductViewModel device)
        {
            if (this.SelectedFloor == null)
            {
                return;
            }

            if (device == null)
            {
                return;
            }


            // (0, 0) is taken to mean "never placed", so the first placement starts near the plan
            // centre.
            if ((FloorXPosition == 0) && (FloorYPosition == 0))
            {
                SetInitialFloorPosition();
            }

            // on 1:1 zoom
            if (FloorXPosition + DoubleClickDeltaX + 2 < this.SelectedFloor.Plan.PixelWidth)
            {
                FloorXPosition = FloorXPosition + DoubleClickDeltaX;
            }
            if (FloorYPosition + DoubleClickDeltaY + 2 < this.SelectedFloor.Plan.PixelHeight)
            {
                FloorYPosition = FloorYPosition + DoubleClickDeltaY;
            }

            string errorMessage;
            if (device is SolutionCatalogProductViewModel solutionProduct)
            {
                // Recentre the solution with ghost follower instead of top left corner as origine, on long touch down
                double widthSolution = solutionProduct.GhostRectWidth + solutionProduct.MarginRight;
                double heightSolution = solutionProduct.GhostRectHeight + solutionProduct.MarginBottom;
                // The ghost size plus margins is in screen units and is divided by the floor zoom
                // to get plan units. Example: zoom 2 with a 300 px ghost and a 20 px margin gives
                // 160. With X 900 on a 1000 px plan, the overflow is 60, so X becomes 840. The
                // shifted position stays in FloorXPosition for later placements.
                double offsetRight = FloorXPosition + (widthSolution / SelectedFloor.Zoom) - SelectedFloor.Plan.PixelWidth;
                double offsetBottom = FloorYPosition + (heightSolution / SelectedFloor.Zoom) - SelectedFloor.Plan.PixelHeight;
                if (offsetRight > 0)
                {
                    FloorXPosition -= offsetRight;
                }

                if (offsetBottom > 0)
                {
                    FloorYPosition -= offsetBottom;
                }

                errorMessage = SelectedFloor.AddNewSolutionToMap(solutionProduct, out List<SelectableItem> newItems, FloorXPosition, FloorYPosition, IsZoomOut, IsEyeChecked);
                // Only multi-item solutions are handed to the view for selection.
                if (newItems.Count > 1)
                {
                    View.SelectItems(newItems);
                }
            }
            else
            {
                errorMessage = this.SelectedFloor.AddNewDeviceToMap(this.projectType, device, FloorXPosition, FloorYPosition, IsZoomOut, IsEyeChecked);
            }

            // Update BOM according to catalog items
            EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());

            if (!string.IsNullOrEmpty(errorMessage))
            {
                this.dialogService.ShowDialog(errorMessage, true, Resources_Design.errorModalTitle);
            }
        }

        #endregion

        #region Methods for copy-Paste items & devices

        private bool CopySelectedItemsCanExecute()
        {
            if (this.SelectedFloor != null)
            {
                // Only products and zones count. A selection of only links or channels cannot be
                // copied.
                return this.SelectedFloor.SelectedItems.Any(i => i is ProductViewModel || i is ZoneViewModel);
            }
            return false;
        }

        private void CopySelectedItemsExecute()
        {
        }

        /// <summary>
        /// Needs a floor, at least one buffered item or zone, and no paste in progress. Buffered
        /// links alone do not enable paste.
        /// </summary>
        private bool PasteSelectedItemsCanExecute()
        {
            if (this.SelectedFloor != null)
            {
                if (this.SelectedItemsForCopy.Any() || this.SelectedZonesForCopy.Any())
                {
                    return !this.PasteInProgress;
                }
            }
            return false;
        }

        private void PasteSelectedItemsExecute()
        {
        }

        private bool DeleteSelectedItemsCanExecute()
        {
            return this.SelectedFloor != null && this.SelectedFloor.SelectedItems.Any();
        }

        private void DeleteSelectedItemsExecute()
        {
            // Passes the floor's live selection collection, which DeleteItems clears at the end.
            DeleteItems(this.SelectedFloor.SelectedItems);
        }

        /// <summary>
        /// Closes windows tagged with the product and also those tagged with each of its channels,
        /// since channel windows are tagged separately.
        /// </summary>
        private static void CloseWindows(ProductViewModel product)
        {
            ProjectManagerService.CloseWindowsWithTag(product);

            foreach (ChannelViewModel channel in product.Channels)
            {
                ProjectManagerService.CloseWindowsWithTag(channel);
            }
        }

        private static void CloseWindows(IEnumerable<ProductViewModel> products)
        {
            foreach (ProductViewModel product in products)
            {
                CloseWindows(product);
            }
        }

        private static void CloseWindows(LinkViewModel link)
        {
            ProjectManagerService.CloseWindowsWithTag(link);
        }

        private static void CloseWindows(IEnumerable<LinkViewModel> links)
        {
            foreach (LinkViewModel link in links)
            {
                CloseWindows(link);
            }
        }

        /// <summary>
        /// Asks for confirmation unless displayWarning is false, and any answer other than Yes
        /// aborts. It loops over an array copy because the removals can change the given
        /// collection. Products and zones are removed at once. Channels and whole links are only
        /// collected and removed as link members in a second pass. At the end it clears the list,
        /// closes the parameters panel and refreshes the BOM.
        /// </summary>
        public void DeleteItems(IList<SelectableItem> items, bool displayWarning = true)
        {
            UserInputResult result = UserInputResult.Yes;
            if (displayWarning)
            {
                result = this.dialogService.ShowDialog(Resources_Design.msgDeleteElement, true,
                    Resources_Design.titleDeleteElement, DialogServiceButtons.YesNo, DialogServiceIcon.Warning);
            }

            if (result != UserInputResult.Yes)
            {
                return;
            }

            var channelViewModels = new List<ChannelViewModel>();
            var itemsToDelete = items.ToArray();

            foreach (SelectableItem selectedObject in itemsToDelete)
            {
                if (selectedObject is ProductViewModel productToDelete)
                {
                    CloseWindows(productToDelete);
                    // Scene membership is removed before the product leaves the map, so the core
                    // scene link members are deleted while the channels still exist.
                    RemoveFromScene(productToDelete);
                    this.SelectedFloor.RemoveDeviceFromMap(productToDelete);
                    if (productToDelete.Load != null)
                    {
                        // A load's panel connectors are deleted from their own domain along with
                        // it.
                        foreach (var connector in productToDelete.Load.GetPanelConnectors())
                        {
                            PanelDesigner.DeletePanelConnector(connector.Domain, connector);
                        }
                    }

                    // Matches by Id, not by reference, so a buffered copy of the same product is
                    // also dropped and cannot be pasted from a deleted source.
                    SelectableItem foundItem = this.SelectedItemsForCopy.FirstOrDefault(p => p is ProductViewModel pvm && pvm.Id == productToDelete.Id);
                    if (foundItem != null)
                    {
                        this.SelectedItemsForCopy.Remove(foundItem);
                    }

                    // Disposed last, after every step above has finished with the view model.
                    productToDelete.Dispose();
                }
                else if (selectedObject is ZoneViewModel zoneViewModel)
                {
                    // Remove products from Zones recursively
                    CloseWindows(zoneViewModel.Products);
                    // Zone products leave scenes before DeleteZone. Sub-zone products are handled
                    // one level deep.
                    this.RemoveAllProductsFromScene(zoneViewModel.Products);
                    foreach (var subzone in zoneViewModel.SubZones)
                    {
                        CloseWindows(subzone.Products);
                        this.RemoveAllProductsFromScene(subzone.Products);
                    }
                    this.SelectedFloor.DeleteZone(zoneViewModel);
                }
                else if (selectedObject is ChannelViewModel channelViewModel)
                {
                    channelViewModels.Add(channelViewModel);
                }
                else if (selectedObject is LinkViewModel linkViewModel)
                {
                    // move members from link to channelViewModels to remove them in one go. Use list to manage multiple linkMembers for same channels.
                    linkViewModel.Members.ToList().ForEach(channelViewModels.Add);

                    CloseWindows(linkViewModel);
                }
            }

            // Each collected channel is matched by InstanceId against the members of every link on
            // the selected floor, using a snapshot list. The link becomes SelectedLink, its
            // windows close, and the member is removed. Links left with no members are then
            // removed from the floor. Example: deleting a link with members c1 and c2 removes
            // both, leaves zero members, and drops the link.
            if (channelViewModels.Count > 0)
            {
                var links = this.SelectedFloor.Links.ToList();

                foreach (ChannelViewModel model in channelViewModels)
                {
                    foreach (LinkViewModel link in links)
                    {
                        ChannelViewModel foundChannel = link.Members.FirstOrDefault(m => m.InstanceId == model.InstanceId);

                        if (foundChannel != null)
                        {
                            this.SelectedFloor.SelectedLink = link;
                            CloseWindows(this.SelectedFloor.SelectedLink);

                            this.SelectedFloor.RemoveLinkMember(foundChannel, link);
                        }
                    }
                }

                foreach (LinkViewModel link in links)
                {
                    if (link.Members.Count == 0)
                    {
                        this.SelectedFloor.Links.Remove(link);
                    }
                }

                this.SelectedFloor.UnselectItems();
                this.SelectedFloor.UnselectAllLinks();
            }

            // The caller's list is emptied, so passing the floor's SelectedItems leaves nothing
            // selected.
            items.Clear();

            this.CleanParametersView();

            // Update BOM according to catalog items
            EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
        }

        private void RemoveAllProductsFromScene(ObservableCollection<ProductViewModel> products)
        {
            foreach (ProductViewModel product in products)
            {
                this.RemoveFromScene(product);
            }
        }

        /// <summary>
        /// For each channel, the scenes listing it are found and snapshotted with ToList, because
        /// scene.Members changes in the loop. The core member is deleted by the channel's function
        /// for a bus product, or by the load for a load product. The channel then leaves the
        /// scene's member list.
        /// </summary>
        private void RemoveFromScene(ProductViewModel product)
        {
            foreach (var channel in product.Channels)
            {
                IEnumerable<SceneViewModel> scenes = this.Scenes.Where(s => s.Members.Contains(channel)).ToList();
                foreach (SceneViewModel scene in scenes)
                {
                    if (product.Device != null)
                    {
                        LinkDesigner.DeleteMember(scene.Link, scene.Link.GetMember(channel.Function));
                    }
                    else
                    {
                        LinkDesigner.DeleteMember(scene.Link, scene.Link.GetMember(product.Load));
                    }
                    scene.Members.Remove(channel);
                }
            }
        }
        
        #endregion

        #endregion

        /// <summary>
        /// Runs only while the catalog panel ("1") is open and the view has set the callback.
        /// </summary>
        private void CleanParametersView()
        {
            if (this.OnEmptyAndCloseParametersPanel != null && this.LeftOpenMenu == "1")
            {
                // clean details panel content
                this.OnEmptyAndCloseParametersPanel();
            }
        }

        /// <summary>
        /// Process to hide/show links
        /// </summary>
        private void HideShowLinksExecute(bool isChecked)
        {
            // The flag is stored first, then every floor receives the inverse. When the flag is
            // checked, all filter categories are ticked again; SelectedLinkFilterCategoriesIds
            // changes only the next time Filtering runs.
            this.IsEyeChecked = isChecked;
            this.Floors.ToList().ForEach(f => f.HideShowLinks(!isChecked));
            this.ReCheckEveryLinkFilter(isChecked);
        }

        /// <summary>
        /// When the eye-link is checked the link filters comboBox must be enabled and all link filters will be checked by default.
        /// </summary>
        /// <param name="isChecked"></param>
        private void ReCheckEveryLinkFilter(bool isChecked)
        {
            if (isChecked)
            {
                this.LinkFilterCategories.ToList().ForEach(c => c.IsChecked = true);
            }
        }

        /// <summary>
        /// Resize Products based on Zoom
        /// </summary>
        public void ApplyDisplay(bool isBelowZoomLimit)
        {
            // ResizeProductsIcon reads SelectedFloor, so a floor must be selected when this runs.
            IsZoomOut = isBelowZoomLimit;
            ResizeProductsIcon(isBelowZoomLimit);
        }

        /// <summary>
        /// Only the selected floor's products change size: 16 px when reduced, 21 px otherwise.
        /// Pasted products pick 16 px themselves from IsZoomOut.
        /// </summary>
        private void ResizeProductsIcon(bool reduceSize)
        {
            if (reduceSize)
            {
                foreach (var product in this.SelectedFloor.GetAllProducts())
                {
                    product.IconRepresentation.Width = 16;
                    product.IconRepresentation.Height = 16;
                }
            }
            else
            {
                foreach (var product in this.SelectedFloor.GetAllProducts())
                {
                    product.IconRepresentation.Width = 21;
                    product.IconRepresentation.Height = 21;
                }
            }
        }

        private bool showNames = false;
        /// <summary>
        /// The flag is remembered for floors created later and pushed to the selected floor, its
        /// products, zones, sub-zones and their products. It is skipped when the floor already
        /// shows the same value, so each floor keeps its own state. The floor-switch handler calls
        /// this so a newly selected floor catches up.
        /// </summary>
        public void ShowNames(bool show)
        {
            this.showNames = show;

            if (this.SelectedFloor != null && this.SelectedFloor.ShowNames != this.showNames)
            {
                this.SelectedFloor.ShowNames = this.showNames;
                foreach (var product in this.SelectedFloor.Products)
                {
                    product.ShowName = this.showNames;
                }
                foreach (var zone in this.SelectedFloor.Zones)
                {
                    zone.ShowName = this.showNames;
                    foreach (var subzone in zone.SubZones)
                    {
                        subzone.ShowName = this.showNames;
                        foreach (var product in subzone.Products)
                        {
                            product.ShowName = this.showNames;
                        }
                    }
                    foreach (var product in zone.Products)
                    {
                        product.ShowName = this.showNames;
                    }
                }
            }
        }

        internal void SearchProducts(string keyword)
        {
            if (SelectedFloor == null)
            {
                return;
            }

            // Covers the floor's own products, products in its zones, and products one sub-zone
            // level down. The sequence is lazy and is evaluated once in whichever loop runs below.
            IEnumerable<ProductViewModel> productsToLookInto = 
                SelectedFloor.Products
                .Concat(SelectedFloor.Zones.SelectMany(c => c.Products))
                .Concat(SelectedFloor.Zones.SelectMany(c => c.SubZones).SelectMany(c => c.Products));

            // The raw keyword is stored before the length checks, so the floor-switch handler
            // re-runs exactly what was typed.
            productSearchKeyword = keyword;

            Func<ProductViewModel, ProductSearchHit> searchFunc = null;

            // only search if the user entered a some minimum count of chars

            if (keyword.Length >= 2)
            {
                // Fewer than 2 characters leaves searchFunc null, which clears every hit. Example:
                // "A" clears highlights, while "AB" searches names.
                keyword = keyword.ToUpperInvariant();

                // Special syntax for IA search => 1.1.100
                if (keyword.Length >= 3)
                {
                    // With 3 or more characters, a dot and a numeric first token select an
                    // individual-address prefix match. Example: "1.1" and "1.1.1" both match
                    // 1.1.100. "LIGHT" instead matches names and then references, and a name hit
                    // wins over a reference hit.
                    string[] tokens = keyword.Split('.');
                    if (tokens.Length > 1 && int.TryParse(tokens[0], out int _))
                    {
                        searchFunc = (c) => c.IndividualAddress != null && c.IndividualAddress.StartsWith(keyword) ? ProductSearchHit.IA : ProductSearchHit.None;
                    }
                    else
                    {
                        searchFunc = (c) => c.Name.ToUpperInvariant().Contains(keyword) ? ProductSearchHit.Name :
                                            c.Reference != null && c.Reference.ToUpperInvariant().Contains(keyword) ? ProductSearchHit.Reference :
                                            ProductSearchHit.None;
                    }
                }
                else
                {
                    searchFunc = (c) => c.Name.ToUpperInvariant().Contains(keyword) ? ProductSearchHit.Name : ProductSearchHit.None;
                }
            }

            if (searchFunc == null)
            {
                foreach (ProductViewModel product in productsToLookInto)
                {
                    product.ProductSearchHit = ProductSearchHit.None;
                }
                return;
            }

            foreach (ProductViewModel product in productsToLookInto)
            {
                product.ProductSearchHit = searchFunc(product);
            }
        }


        #region CreateSolution Commands 
        /// <summary>
        /// Needs a floor with at least one selected item of any kind.
        /// </summary>
        private bool CreateSolutionCanExecute()
        {
            return (this.SelectedFloor != null && this.SelectedFloor.SelectedItems != null && this.SelectedFloor.SelectedItems.Any());
        }

        private ICommand createSolution;
        public ICommand CreateSolution
        {
            get
            {
                return
                    this.createSolution ??
                    (this.createSolution = new DelegateCommand(this.CreateSolutionExecute, this.CreateSolutionCanExecute));
            }
        }

        /// <summary>
        /// After OK, selected zones are expanded to include their products and sub-zone products,
        /// and a toast is shown when that happened. The selection becomes SProducts for the
        /// selected floor, KonamiCode.Instance.IsAdmin is stored in IsZallanexSolution, the JSON
        /// file is written, and SolutionsUpdated is raised. Any exception is logged and shown in a
        /// dialog, and the expanded selection is kept.
        /// </summary>
        private void CreateSolutionExecute()
        {
            if (this.SelectedFloor?.SelectedItems != null)
            {
                SolutionInformation newSolutionDialog = new SolutionInformation();
                this.dialogService.ShowDialog(newSolutionDialog, newSolutionDialog.ViewModel, true, Resources_Design.titleCreateSolution);
                if (newSolutionDialog.ViewModel.ButtonResult == DialogButtonResult.Ok)
                {
                    try
                    {
                        if (this.defaultBuilding == null)
                        {
                            this.defaultBuilding = this.installation.GetBuildings().First();
                        }
                        var solution = new SolutionToSerialize(newSolutionDialog.ViewModel);
                        if (this.SelectedFloor?.SelectedItems != null && this.SelectedFloor.SelectedItems.Any())
                        {
                            if (this.SelectItemsInZone(this.SelectedFloor.SelectedItems))
                            {
                                this.NotifyToast?.Invoke(this, new NotificationToasterEventArgs(Criticity.Information, Resources_Design.ZoneSolutionTitle, Resources_Design.ZoneSolutionContent));
                            }
                            solution.ItemsToSave = this.RetrieveSolutionToSerialize(this.SelectedFloor.SelectedItems);
                        }
                        solution.IsZallanexSolution = KonamiCode.Instance.IsAdmin;
                        JSONfileHelper jsonHelper = new JSONfileHelper();
                        jsonHelper.CreateFile(solution);
                        this.SolutionsUpdated?.Invoke(this, new EventArgs());
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(ex, $"Error while creating solution.\n{ex}");
                        this.dialogService.ShowDialog(Resources_Design.msgErrorCreatingSolution, true, Resources_Design.errorModalTitle);
                    }
                }
            }
        }

        /// <summary>
        /// Products are gathered into a temporary list first and marked selected. Only then are
        /// those not yet in SelectedItems added, because the caller passes SelectedItems itself and
        /// it must not change while this loop enumerates it. Returns true when any zone was
        /// selected, even an empty one.
        /// </summary>
        private bool SelectItemsInZone(IEnumerable<SelectableItem> itemsSelected)
        {
            bool addZoneChildren = false;
            IList<SelectableItem> tempSelectedItems = new List<SelectableItem>();
            foreach (SelectableItem item in itemsSelected)
            {
                if (item is ZoneViewModel)
                {
                    SelectItemsInZone(item as ZoneViewModel, tempSelectedItems);
                    foreach (ZoneViewModel subZone in (item as ZoneViewModel).SubZones)
                    {
                        SelectItemsInZone(subZone, tempSelectedItems);
                    }
                    addZoneChildren = true;
                }
            }
            foreach (SelectableItem item in tempSelectedItems)
            {
                if (!this.SelectedFloor.SelectedItems.Contains(item))
                {
                    this.SelectedFloor.SelectedItems.Add(item);
                }
            }
            return addZoneChildren;
        }

        /// <summary>
        /// Contains on the temporary list keeps a product from being added twice when it is reached
        /// through more than one zone.
        /// </summary>
        private static void SelectItemsInZone(ZoneViewModel zone, ICollection<SelectableItem> tempSelectedItems)
        {
            foreach (var product in zone.Products)
            {
                if (!tempSelectedItems.Contains(product))
                {
                    tempSelectedItems.Add(product);
                    product.IsSelected = true;
                }
            }
        }

        private SProducts RetrieveSolutionToSerialize(IEnumerable<SelectableItem> selectedItems) => new SProducts(this.SelectedFloor.Floor, selectedItems);

        internal event EventHandler SolutionsUpdated;

        private SolutionCatalogViewModel solutionCatalog;

        /// <summary>
        /// Created on first read with the current floor's zoom, or 1 with no floor, and never
        /// recreated here. Later zoom changes do not reach it through this property.
        /// </summary>
        public SolutionCatalogViewModel SolutionCatalog
        {
            get
            {
                if (solutionCatalog == null)
                {
                    solutionCatalog = new SolutionCatalogViewModel(this.installation, this, this.SelectedFloor?.Zoom ?? 1);
                }
                return solutionCatalog;
            }
        }
        #endregion CreateSolution Commands

        #region ThirdParty Device Commands

        private ThirdPartyDeviceCatalogViewModel thirdPartyDeviceCatalog;

        /// <summary>
        /// Created lazily on first read. The setter always raises a change, so
        /// UpdateThirdPartyDeviceCatalog can swap in a fresh catalog and make bindings reload.
        /// </summary>
        public ThirdPartyDeviceCatalogViewModel ThirdPartyDeviceCatalog
        {
            get
            {
                return this.thirdPartyDeviceCatalog ?? (this.thirdPartyDeviceCatalog = new ThirdPartyDeviceCatalogViewModel(this.installation, this)); 
            }
            set
            {
                this.thirdPartyDeviceCatalog = value;
                OnPropertyChanged("ThirdPartyDeviceCatalog");
            }
        }

        public void UpdateThirdPartyDeviceCatalog(UpdateThirdPartyCatalogEventMessage message = null)
        {
            this.ThirdPartyDeviceCatalog = new ThirdPartyDeviceCatalogViewModel(installation, this);
        }

        #region Command CreateThirdPartyDevice

        private ICommand createThirdPartyDevice;

        public ICommand CreateThirdPartyDevice =>
            this.createThirdPartyDevice ??
            (this.createThirdPartyDevice = new DelegateCommand(CreateThirdPartyDeviceExecute, this.CreateThirdPartyDeviceCanExecute));
        
        /// <summary>
        /// Enabled only with a selected floor and the integrator configuration.
        /// </summary>
        private bool CreateThirdPartyDeviceCanExecute()
        {
            return this.SelectedFloor != null && this.configSettings.IsIntegratorVersion;
        }

        /// <summary>
        /// Only publishes a message; whoever subscribes to OpenThirdPartyDeviceToolEventMessage
        /// does the work.
        /// </summary>
        public static void CreateThirdPartyDeviceExecute()
        {
            EventAggregator.Instance.Publish(new OpenThirdPartyDeviceToolEventMessage());
        }


        #endregion

        #endregion


        #region Domain helpers

        /// <summary>
        /// Zones are tried in order, and each zone's sub-zones are tried before the zone itself, so
        /// a point inside a sub-zone resolves to the sub-zone. The first hit wins, so overlapping
        /// zones resolve to the earlier one. With no hit, the floor's own domain is returned.
        /// SelectedFloor must not be null.
        /// </summary>
        public Domain GetTheDomainOfTheItem(double X, double Y)
        {
            ZoneViewModel GetZone()
            {
                //the detail of the items are send on floor only, even if the domain of the items are on a zone
                foreach (ZoneViewModel parentDomain in SelectedFloor.Zones)
                {
                    foreach (ZoneViewModel childDomain in parentDomain.SubZones)
                    {
                        if (this.designZoneHelper.IsPointInsidePolygone(childDomain.Points, new Point(X, Y)))
                        {
                            return childDomain;
                        }
                    }
                    if (this.designZoneHelper.IsPointInsidePolygone(parentDomain.Points, new Point(X, Y)))
                    {
                        return parentDomain;
                    }
                }
                return null;
            }

            var foundZone = GetZone();

            if (foundZone == null)
            {
                return SelectedFloor.Floor;
            }
            else
            {
                return foundZone.Zone;
            }
        }

        /// <summary>
        /// Same search order and fallback as the coordinate overload, written without the local
        /// function.
        /// </summary>
        public Domain GetTheDomainOfTheItem(Point point)
        {
            foreach (ZoneViewModel parentDomain in SelectedFloor.Zones)
            {
                foreach (ZoneViewModel childDomain in parentDomain.SubZones)
                {
                    if (this.designZoneHelper.IsPointInsidePolygone(childDomain.Points, point))
                    {
                        return childDomain.Zone;
                    }
                }
                if (this.designZoneHelper.IsPointInsidePolygone(parentDomain.Points, point))
                {
                    return parentDomain.Zone;
                }
            }
            return SelectedFloor.Floor;
        }

        #endregion


        #region Copy

        /// <summary>
        /// Two passes. The first creates core copies into the domain under each paste point: bus
        /// devices through the device helper on one new line, and loads through CopyPowerDevice. It
        /// records source Id to copy. The second builds the view models on the selected floor.
        /// Position = mouse / zoom + item offset from the group's top-left. Example: mouse (400,
        /// 200), zoom 2, item (150, 90), min (100, 80) gives (250, 110).
        /// </summary>
        public void CopyDevices(double mouseX, double mouseY, double minX, double minY, double zoom)
        {
            if (this.SelectedItemsForCopy.Any())
            {
                IDictionary<int, BusDevice> srcDevice2BusDevices = new Dictionary<int, BusDevice>();
                IDictionary<int, PowerDevice> srcDevice2PowerDevices = new Dictionary<int, PowerDevice>();

                Line newLine = this.cytezaTopologyManager.CreateLine(0);

                foreach (SelectableItem item in this.SelectedItemsForCopy)
                {
                    double copyX = mouseX / zoom + item.X - minX;
                    double copyY = mouseY / zoom + item.Y - minY;
                    Domain DomainToSetObjectTo = GetTheDomainOfTheItem(copyX, copyY);
                    
                    if (item is ProductViewModel copiedProduct && copiedProduct.Device != null)
                    {
                        Stopwatch stopwatch = new Stopwatch();
                        stopwatch.Start();
                        BusDevice copiedDevice = deviceHelper.CopyDevice(DomainToSetObjectTo, copiedProduct.Device, newLine, 1);
                        stopwatch.Stop();
                        Console.WriteLine("== CopyCytezaDevice takes {0} ms", stopwatch.ElapsedMilliseconds);
                        // Only devices on a bus type other than no-bus or wired get their
                        // individual address updated.
                        if (copiedDevice.BusType != BusType.NoBus && copiedDevice.BusType != BusType.Wired)
                        {
                            SModeDeviceDesigner.UpdateIA(copiedDevice);
                        }

                        DeviceDesigner.SetMap(copiedDevice, copyX, copyY);

                        // Keyed by the source device Id, so a product listed twice in the buffer
                        // makes Add throw.
                        srcDevice2BusDevices.Add(copiedProduct.Device.Id, copiedDevice);
                    }
                    // A separate if rather than else: a product holding both a device and a load
                    // is copied on both paths.
                    if (item is ProductViewModel copiedLoadProduct && copiedLoadProduct.Load != null)
                    {
                        PowerDevice copiedLoad = DomainDesigner.CopyPowerDevice(DomainToSetObjectTo, copiedLoadProduct.Load);

                        DeviceDesigner.SetMap(copiedLoad, copyX, copyY);

                        srcDevice2PowerDevices.Add(copiedLoadProduct.Load.Id, copiedLoad);
                    }
                }

                foreach (SelectableItem item in this.SelectedItemsForCopy)
                {
                    if (item is ProductViewModel copiedProduct && copiedProduct.Device != null)
                    {
                        double copyX = mouseX / zoom + item.X - minX;
                        double copyY = mouseY / zoom + item.Y - minY;
                        // The same position formula as the first pass, so each view model lands
                        // where its core copy was mapped.
                        PasteBusDevice(copiedProduct, srcDevice2BusDevices[copiedProduct.Device.Id], copyX, copyY);
                    }
                    if (item is ProductViewModel copiedLoadProduct && copiedLoadProduct.Load != null)
                    {
                        double copyX = mouseX / zoom + item.X - minX;
                        double copyY = mouseY / zoom + item.Y - minY;
                        PastePowerDevice(copiedLoadProduct, srcDevice2PowerDevices[copiedLoadProduct.Load.Id], copyX, copyY);
                    }
                }

            }
        }

        /// <summary>
        /// Builds a device view model for the copied core device, loads the source catalog icon,
        /// and uses 16 px icons while zoomed out. It places the product on the floor, refreshes the
        /// BOM, and records the pair for link rebuilding. The new product joins the selection so
        /// the pasted group stays selected.
        /// </summary>
        private void PasteBusDevice(ProductViewModel copiedProduct, BusDevice bus, double x, double y)
        {
            ProductViewModel product = new ProductViewModel
            {
                NumberColumns = copiedProduct.NumberColumns,
                NumberRows = copiedProduct.NumberRows,
                Name = copiedProduct.Name,
                ProductId = copiedProduct.ProductId,
                Device = bus,
                Type = ProductType.Device,
                ShowName = this.showNames,
            };

            // If ProductType is Device
            if (copiedProduct.Device != null)
            {
                // Load Image
                Welsaria.Omega.Core.Library.Icon deviceIcon = copiedProduct.Device.CatalogProduct.Icon;
                product.IconRepresentation.IconSource = this.productImageHelper.LoadIcon(deviceIcon.ImageMedium, true);
                if (this.IsZoomOut)
                {
                    product.IconRepresentation.Width = 16;
                    product.IconRepresentation.Height = 16;
                }

                // Add Device on Map
                this.SelectedFloor.AddDeviceToMap(product, x, y, this.IsZoomOut, this.IsEyeChecked, true);

                // Update BOM according to catalog items
                EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());

                this.CopiedBuses.Add(new Tuple<ProductViewModel, int>(product, copiedProduct.Device.Id));
            }

            product.IsSelected = true;
            this.SelectedFloor.SelectedItems.Add(product);
        }

        /// <summary>
        /// Like PasteBusDevice, but for loads. LoadModel is looked up in the power product library
        /// by ProductId and stays null when there is no match. The icon comes from
        /// InitializePowerDeviceIcon.
        /// </summary>
        private void PastePowerDevice(ProductViewModel copiedProduct, PowerDevice power, double x, double y)
        {
            ProductViewModel product = new ProductViewModel
            {
                NumberColumns = copiedProduct.NumberColumns,
                NumberRows = copiedProduct.NumberRows,
                Name = copiedProduct.Name,
                ProductId = copiedProduct.ProductId,
                LoadModel = LibraryManager.PowerProducts.FirstOrDefault(l => l.Id == copiedProduct.ProductId),
                Type = ProductType.Load,
                Load = power,
                ShowName = this.showNames,
            };

            // If ProductType is Load
            if (copiedProduct.Load != null)
            {
                product.InitializePowerDeviceIcon();
                if (this.IsZoomOut)
                {
                    product.IconRepresentation.Width = 16;
                    product.IconRepresentation.Height = 16;
                }
                // Add Power Device on Map
                this.SelectedFloor.AddDeviceToMap(product, x, y, this.IsZoomOut, this.IsEyeChecked, true);

                this.CopiedLoads.Add(new Tuple<ProductViewModel, int>(product, copiedProduct.Load.Id));
            }

            product.IsSelected = true;
            this.SelectedFloor.SelectedItems.Add(product);
        }

        /// <summary>
        /// Recreates each buffered link between the pasted copies, placed at its stored map point
        /// plus the given offset. Example: map (50, 60) with offset (30, -10) gives (80, 50). A new
        /// core link is created for every buffered link before its members are known.
        /// </summary>
        public void CreateLinksOnCopiedObjects(double decalX, double decalY)
        {
            if (!this.SelectedLinksForCopy.Any())
            {
                return;
            }

            foreach (Tuple<Link, LinkMap> item in this.SelectedLinksForCopy)
            {
                var originalLink = item.Item1;
                var map = item.Item2;

                double srcX = map.X;
                double srcY = map.Y;
                double pasteX = decalX + srcX;
                double pasteY = decalY + srcY;

                // Create link for view
                LinkViewModel newLink = new LinkViewModel(linkHelper)
                {
                    CanShow = !this.isEyechecked,
                    Opacity = this.SelectedFloor.SelectedLinkOpacityForFloor,
                    IsSelected = true
                };

                // Create link for db
                Link newCoreLink = LinkDesigner.CreateLink(this.SelectedFloor.Floor, "Link");

                List<object> members = new List<object>();
                foreach (IFunction function in originalLink.GetFunctions(FunctionType.Bus))
                {
                    // For bus functions, a pasted bus matches when its source device Id equals the
                    // function's device and a channel's channel Id equals the function's channel.
                    if (function is BusFunction)
                    {
                        foreach (Tuple<ProductViewModel, int> copiedBus in this.CopiedBuses)
                        {
                            var busFunction = function as BusFunction;
                            foreach (ChannelViewModel channelModel in copiedBus.Item1.Channels)
                            {
                                if (copiedBus.Item2 == busFunction.Device.Id &&
                                    channelModel.Function.Channel.Id == busFunction.Channel.Id)
                                {
                                    ChannelViewModel channel = new ChannelViewModel(channelModel.Function, channelModel.ParentDevice)
                                    {
                                        IsSelected = true
                                    };

                                    // Instance LinkViewModel pour l'espace de travail
                                    newLink.Members.Add(channel);

                                    // Instance IFunction pour l'installation
                                    members.Add(new BusLinkMember(channelModel.BusFunction));
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (Tuple<ProductViewModel, int> copiedLoad in this.CopiedLoads)
                        {
                            // For other functions, a pasted load matches when its recorded source
                            // Id equals function.Id, and only its first channel is used.
                            if (copiedLoad.Item2 == function.Id)
                            {
                                ChannelViewModel channelCopiedLoadProduct = copiedLoad.Item1.Channels.FirstOrDefault();
                                if (channelCopiedLoadProduct != null)
                                {
                                    ChannelViewModel channel = new ChannelViewModel(channelCopiedLoadProduct.Function, channelCopiedLoadProduct.ParentDevice) { IsSelected = true };

                                    // Instance LinkViewModel pour l'espace de travail
                                    newLink.Members.Add(channel);

                                    // Instance IFunction pour l'installation
                                    members.Add(new PowerLinkMember(channel.ParentDevice.Load));
                                }
                            }
                        }
                    }
                }

                // The link is wired and shown only with at least two members spread over more than
                // one product. A link whose members all belong to one pasted device is left off
                // the floor.
                if (newLink.Members.Count > 1)
                {
                    ProductViewModel link = newLink.Members.First().ParentDevice;

                    // if contains an independent bus device, avoid it
                    if (!newLink.Members.All(x => x.ParentDevice == link))
                    {
                        foreach (object member in members)
                        {
                            LinkDesigner.AddConnectionMember(newCoreLink, member as AbstractLinkMember);
                        }

                        newLink.X = pasteX;
                        newLink.Y = pasteY;
                        // Replaces the floor opacity given at creation, so pasted links are drawn
                        // fully opaque.
                        newLink.Opacity = 100;
                        LinkDesigner.SetMap(newCoreLink, this.SelectedFloor.Floor, newLink.X, newLink.Y);
                        newLink.CoreLink = newCoreLink;

                        this.SelectedFloor.Links.Add(newLink);
                    }
                }
            }
        }

        #endregion

        

        #region CreateScene Commands

        private ICommand createScene;

        public ICommand CreateScene
        {
            get
            {
                return createScene = createScene ?? new DelegateCommand(CreateSceneExecute, CreateSceneCanExecute);
            }
        }

        private bool CreateSceneCanExecute()
        {
            return this.SelectedFloor != null;
        }

        /// <summary>
        /// After OK, the new scene is selected in the catalog before the template runs.
        /// SceneCatalog_PropertyChanged turns that selection into SelectedScene, which
        /// ApplySceneTemplate works on. The floor's scene animation plays only when this is the
        /// first scene.
        /// </summary>
        private void CreateSceneExecute()
        {
            SceneInformation dialog = new SceneInformation();
            SceneInformationViewModel viewModel = dialog.DataContext as SceneInformationViewModel;
            this.dialogService.ShowDialog(dialog, viewModel, true, Resources_Design.titleCreateScene);
            if (viewModel.ButtonResult == DialogButtonResult.Ok)
            {
                var newScene = this.AddNewScene(viewModel);
                this.sceneCatalog.SelectedCatalogItem = newScene;
                this.ManageSceneTemplate(viewModel);
                if (this.Scenes.Count == 1)
                {
                    this.sceneHelper.SceneAnimation(this.SelectedFloor, true);
                }
            }
        }

        public void ManageSceneTemplate(SceneInformationViewModel sceneInfoViewModel)
        {
            // Takes the key of the first template entry whose key equals SelectedTemplate.
            // Templates other than None are applied.
            SceneTemplate template = sceneInfoViewModel.Templates.FirstOrDefault(t => t.Key == sceneInfoViewModel.SelectedTemplate).Key;
            if (template != SceneTemplate.None)
            {
                ApplySceneTemplate(template);
            }
        }

        /// <summary>
        /// LinkType Scene creates a core scene with a number. Any other type creates a functional
        /// link without one. Adding to Scenes also adds it to the catalog through
        /// Scenes_CollectionChanged. When a controller exists, its programming states are set to
        /// false before the scene is returned.
        /// </summary>
        public SceneViewModel AddNewScene(SceneInformationViewModel sceneInfoViewModel)
        {
            SceneViewModel newScene;
            if (sceneInfoViewModel.LinkType == LinkType.Scene)
            {
                newScene = new SceneViewModel(CreateCoreScene(sceneInfoViewModel, out int sceneNo),
                    sceneInfoViewModel.Name, sceneInfoViewModel.Description,
                    sceneInfoViewModel.Categories,
                    sceneNo);
            }
            else
            {
                newScene = new SceneViewModel(CreateCoreFunctionalLink(sceneInfoViewModel),
                    sceneInfoViewModel.Name, sceneInfoViewModel.Description,
                    sceneInfoViewModel.Categories);
            }
            this.Scenes.Add(newScene);

            BusDevice controllerDevice = this.controllerManager.GetControllerDevice();
            if (controllerDevice == null)
            {
                return newScene;
            }
            BusDeviceDesigner.SetBusState(controllerDevice, BusDeviceBusState.ApplySceneProgramming | BusDeviceBusState.ApplyPowerConstraintsProgramming, false);
            
            return newScene;
        }

        /// <summary>
        /// Building templates receive every floor, and floor templates only the selected one. The
        /// bool chooses off or down (true) against on or up (false). NotifySceneParamChanged is
        /// raised even when no case matches.
        /// </summary>
        private void ApplySceneTemplate(SceneTemplate template)
        {
            switch (template)
            {
                case SceneTemplate.EnterBuilding:
                    this.sceneHelper.ApplyEnterBuildingTemplate(this.Floors.ToList(), this.SelectedScene, this.Scenes);
                    break;
                case SceneTemplate.LeaveBuilding:
                    this.sceneHelper.ApplyLeaveBuildingTemplate(this.Floors.ToList(), this.SelectedScene, this.Scenes);
                    break;
                case SceneTemplate.LightOffBuilding:
                    this.sceneHelper.ApplyLightBuildingTemplate(this.Floors.ToList(), this.SelectedScene, this.Scenes, true);
                    break;
                case SceneTemplate.LightOnBuilding:
                    this.sceneHelper.ApplyLightBuildingTemplate(this.Floors.ToList(), this.SelectedScene, this.Scenes, false);
                    break;
                case SceneTemplate.LightOffFloor:
                    this.sceneHelper.ApplyLightFloorTemplate(this.SelectedFloor, this.SelectedScene, this.Scenes, true);
                    break;
                case SceneTemplate.LightOnFloor:
                    this.sceneHelper.ApplyLightFloorTemplate(this.SelectedFloor, this.SelectedScene, this.Scenes, false);
                    break;
                case SceneTemplate.BlindDownBuilding:
                    this.sceneHelper.ApplyBlindBuildingTemplate(this.Floors.ToList(), this.SelectedScene, this.Scenes, true);
                    break;
                case SceneTemplate.BlindUpBuilding:
                    this.sceneHelper.ApplyBlindBuildingTemplate(this.Floors.ToList(), this.SelectedScene, this.Scenes, false);
                    break;
                case SceneTemplate.BlindDownFloor:
                    this.sceneHelper.ApplyBlindFloorTemplate(this.SelectedFloor, this.SelectedScene, this.Scenes, true);
                    break;
                case SceneTemplate.BlindUpFloor:
                    this.sceneHelper.ApplyBlindFloorTemplate(this.SelectedFloor, this.SelectedScene, this.Scenes, false);
                    break;
            }
            this.NotifySceneParamChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// The scene is committed with its description and categories before the engine is applied.
        /// The engine then gets the first number the installation reports as unused, which is also
        /// returned through sceneNo.
        /// </summary>
        private Welsaria.Omega.Core.Model.Scene CreateCoreScene(SceneInformationViewModel sceneInfoViewModel, out int sceneNo)
        {
            Welsaria.Omega.Core.Model.Scene newScene = SceneDesigner.CreateScene(this.installation, sceneInfoViewModel.Name);
            newScene.Description = sceneInfoViewModel.Description;
            newScene.Categories = sceneInfoViewModel.Categories.ToArray();
            SceneDesigner.ModifyScene(newScene);

            SceneDesigner.ApplyCytezaEngine(newScene);

            CytezaSceneEngine cytezaSceneEngine = SceneDesigner.CreateEngine(newScene) as CytezaSceneEngine;
            sceneNo = CytezaSceneEngine.GetUnusedSceneNumber(this.installation);
            cytezaSceneEngine.SetNumber(sceneNo);

            return newScene;
        }

        private Link CreateCoreFunctionalLink(SceneInformationViewModel sceneInfoViewModel)
        {
            Link newLink = InstallationDesigner.CreateFunctionalDomain(this.installation, sceneInfoViewModel.Name);
            newLink.Description = sceneInfoViewModel.Description;
            newLink.Categories = sceneInfoViewModel.Categories.ToArray();
            return newLink;
        }

        /// <summary>
        /// Scenes is emptied one item at a time so each removal reaches the catalog. Each scene
        /// link and each functional link, deduplicated by Union, becomes a view model. Matching
        /// channels of loaded products become members and are flagged IsInCentralCommand, and
        /// IsInScene only for real scenes. Links with LinkType Scene are then numbered in ascending
        /// link Id order.
        /// </summary>
        private void InitScenes()
        {
            foreach (SceneViewModel scene in this.Scenes.ToList())
            {
                this.Scenes.Remove(scene);
            }
            var functionalLinks = new List<SceneViewModel>();
            foreach(Link link in this.installation.GetScenes().Select(c => c.Link).Union(this.installation.GetFunctionalLinks()))
            {
                var newScene = new SceneViewModel(link,
                                                  link.Name, link.Description,
                                                  link.Categories.ToList());
                foreach (var function in link.GetFunctions(FunctionType.Bus))
                {
                    AbstractDevice device = function.GetDevice();
                    foreach (var product in GetAllProducts())
                    {
                        // Bus members are matched by device Id and then by channel function Id. A
                        // product with no matching channel adds nothing.
                        if (device is BusDevice && product.Device != null && product.Device.Id == device.Id)
                        {
                            var channel = product.Channels.FirstOrDefault(c => c.Function.Id == function.Id);
                            if (channel != null)
                            {
                                channel.IsInCentralCommand = true;
                                channel.IsInScene = newScene.Scene != null;
                                newScene.Members.Add(channel);
                            }
                        }
                        // Load members always use the product's first channel.
                        if (device is PowerDevice && product.Load != null && product.Load.Id == device.Id)
                        {
                            var channel = product.Channels.FirstOrDefault();
                            channel.IsInCentralCommand = true;
                            channel.IsInScene = newScene.Scene != null;
                            newScene.Members.Add(channel);
                        }
                    }
                }

                if (link.LinkType == LinkType.Scene)
                {
                    functionalLinks.Add(newScene);
                }
                this.Scenes.Add(newScene);
            }

            // Example: scene links with Ids 40, 12 and 25 get the numbers 3, 1 and 2.
            int sceneNo = 1;
            foreach (SceneViewModel scene in functionalLinks.OrderBy(item => item.Link.Id))
            {
                scene.UpdateSceneNo(sceneNo++);
            }
        }

        #endregion Command CreateScene

        #region DeleteScene

        private ICommand deleteScene;

        public ICommand DeleteScene
        {
            get
            {
                return deleteScene = deleteScene ?? new DelegateCommand<CatalogProductViewModel>(DeleteSceneExecute);
            }
        }

        /// <summary>
        /// Only SceneViewModel items are handled. After an OK confirmation, the controller's
        /// programming states are set to false only for real scenes; functional links leave them
        /// untouched.
        /// </summary>
        private void DeleteSceneExecute(CatalogProductViewModel obj)
        {
            if (obj is SceneViewModel s)
            {
                var result = this.dialogService.ShowDialog(string.Format(Resources_Design.msgConfirmDeleteScene, s.Name), true, Resources_Design.titleDeleteScene,
                                                           DialogServiceButtons.OKCancel, DialogServiceIcon.Warning);
                if (result == UserInputResult.OK)
                {
                    this.CheckAndRemoveScene(s);
                    if (s.Scene != null)
                    {
                        BusDevice controllerDevice = this.controllerManager.GetControllerDevice();
                        if (controllerDevice == null)
                        {
                            return;
                        }
                        BusDeviceDesigner.SetBusState(controllerDevice, BusDeviceBusState.ApplySceneProgramming | BusDeviceBusState.ApplyPowerConstraintsProgramming, false);
                    }
                }
            }
        }

        /// <summary>
        /// Each member is first passed to the add-or-remove toggle, using a copy because the toggle
        /// can change scene.Members. The toggle is given SelectedScene. The core object is deleted
        /// as a scene or as a functional domain. The view model then leaves Scenes, and so the
        /// catalog, and compatibility is checked again.
        /// </summary>
        public void CheckAndRemoveScene(SceneViewModel scene)
        {
            foreach (var member in new List<ChannelViewModel>(scene.Members))
            {
                this.CheckAndAddOrRemoveChannelToScene(member);
            }

            if (scene.Scene != null)
            {
                SceneDesigner.DeleteScene(this.installation, scene.Scene);
            }
            else
            {
                InstallationDesigner.DeleteFunctionalDomain(this.installation, scene.Link);
            }

            this.Scenes.Remove(scene);

            // check scenes that can be used, it will deactivate the unusable scene
            this.CheckSceneCompatibility();
        }

        #endregion

        #region EditScene

        private ICommand editScene;

        public ICommand EditScene
        {
            get
            {
                return editScene = editScene ?? new DelegateCommand<CatalogProductViewModel>(EditSceneExecute);
            }
        }

        /// <summary>
        /// Returns at once for null. updateController is computed before any field changes, so it
        /// reflects whether the name was edited. Name also becomes Model and Label, and Description
        /// becomes SmallLabel. Only a real scene whose name changed resets the controller's
        /// programming states.
        /// </summary>
        private void EditSceneExecute(CatalogProductViewModel obj)
        {
            if (obj == null)
            {
                return;
            }
            SceneViewModel scene = obj as SceneViewModel;
            SceneInformation dialog = new SceneInformation(scene);
            SceneInformationViewModel viewModel = dialog.DataContext as SceneInformationViewModel;
            this.dialogService.ShowDialog(dialog, viewModel, true, Resources_Design.titleEditScene);

            if (viewModel.ButtonResult == DialogButtonResult.Ok)
            {
                bool updateController = scene.Name != viewModel.Name;

                // Prevent case when update directly from SceneCatalog
                scene = this.Scenes.FirstOrDefault(x => x.Link.Id == scene.Link.Id);
                scene.Name = viewModel.Name;
                scene.Model = viewModel.Name;
                scene.Label = viewModel.Name;
                scene.Description = viewModel.Description;
                scene.SmallLabel = viewModel.Description;
                scene.Categories = viewModel.Categories;
                if (scene.Scene == null)
                {
                    EditCoreFunctionalLink(viewModel, scene.Link);
                }
                else
                {
                    EditCoreScene(viewModel, scene.Scene);
                }

                this.sceneCatalog.UpdateScene(scene);

                if (scene.Scene != null && updateController)
                {
                    // Update Controller after editing a Scene
                    BusDevice controllerDevice = this.controllerManager.GetControllerDevice();
                    if (controllerDevice == null)
                    {
                        return;
                    }
                    BusDeviceDesigner.SetBusState(controllerDevice, BusDeviceBusState.ApplySceneProgramming | BusDeviceBusState.ApplyPowerConstraintsProgramming, false);
                }
            }
        }

        /// <summary>
        /// The CYTEZA engine is applied again after the modify call. The same scene instance is
        /// returned.
        /// </summary>
        private static Welsaria.Omega.Core.Model.Scene EditCoreScene(SceneInformationViewModel sceneInfoViewModel, Welsaria.Omega.Core.Model.Scene scene)
        {
            scene.Name = sceneInfoViewModel.Name;
            scene.Description = sceneInfoViewModel.Description;
            scene.Categories = sceneInfoViewModel.Categories.ToArray();
            SceneDesigner.ModifyScene(scene);

            SceneDesigner.ApplyCytezaEngine(scene);
            return scene;
        }

        private static Link EditCoreFunctionalLink(SceneInformationViewModel sceneInfoViewModel, Link link)
        {
            link.Name = sceneInfoViewModel.Name;
            link.Description = sceneInfoViewModel.Description;
            link.Categories = sceneInfoViewModel.Categories.ToArray();
            LinkDesigner.ModifyLink(link);
            return link;
        }

        #endregion

        #region DeleteMember

        private ICommand deleteMember;

        public ICommand DeleteMember
        {
            get
            {
                return deleteMember = deleteMember ?? new DelegateCommand<SceneParameters>(DeleteMemberExecute);
            }
        }

        /// <summary>
        /// A null parameter is ignored. Otherwise the parameter's member channel goes through the
        /// same add-or-remove toggle used for scene membership.
        /// </summary>
        private void DeleteMemberExecute(SceneParameters obj)
        {
            if (obj != null)
            {
                var channel = obj.Member;
                this.CheckAndAddOrRemoveChannelToScene(channel);
            }
        }

        #endregion

        #region CheckSceneCompatibility

        public void CheckSceneCompatibility()
        {
            this.sceneHelper.CheckSceneCompatibility(this.SelectedScene, this.Scenes.ToList(), this.Floors.ToList(), this.sceneCatalog);
        }

        #endregion

        #region CheckAndAddOrRemoveChannelToScene

        public void CheckAndAddOrRemoveChannelToScene(ChannelViewModel channel)
        {
            // Delegates to the helper with the selected scene, a snapshot of all scenes and the
            // selected floor.
            this.sceneHelper.CheckAndAddOrRemoveChannelToScene(channel, this.SelectedScene, this.Scenes.ToList(), this.SelectedFloor);
        }

        #endregion

        #region ApplyScenes

        public void ApplyScenes()
        {
            SceneDesigner.ApplyScenes(this.installation);
        }

        /// <summary>
        /// This method enables us to switch from design mode to scene mode,
        /// by displaying all functional links(in which scenes must be included) added by the user
        /// </summary>
        public void SwitchToSceneMode()
        {
            if (this.SelectedFloor != null)
            {
                this.SelectedFloor.UnselectItems();
                this.SelectedFloor.UnselectAllLinks();
            }
            this.Floors.ToList().ForEach(f => f.HideShowLinks(true, true));
            this.SceneCatalog.SelectedCatalogItem = this.SceneCatalog.AllProducts.FirstOrDefault();
        }

        #endregion

        #region Filtering categories

        /// <summary>
        /// Replaced as a whole by GetEveryLinkFilterCategory. Other members only toggle IsChecked
        /// on its items.
        /// </summary>
        public ObservableCollection<LinkCategoryViewModel> LinkFilterCategories
        {
            get;
            private set;
        }

        private IEnumerable<string> selectedLinkFilterCategoriesIds;
        /// <summary>
        /// Holds a lazy LINQ query, not a list. Each Filtering call assigns a new query object, so
        /// the reference check always sees a change. Each read evaluates IsChecked as it is at that
        /// moment.
        /// </summary>
        public IEnumerable<string> SelectedLinkFilterCategoriesIds
        {
            get { return this.selectedLinkFilterCategoriesIds; }
            private set
            {
                if (selectedLinkFilterCategoriesIds != value)
                {
                    selectedLinkFilterCategoriesIds = value;
                    OnPropertyChanged("SelectedLinkFilterCategoriesIds");
                    OnPropertyChanged("SelectedLinkFilterString");
                }
            }
        }

        /// <summary>
        /// Example: checked ids "A" and "B" give the localised prefix followed by " A B". Before
        /// the first filtering pass, the value is empty.
        /// </summary>
        public string SelectedLinkFilterString
        {
            get
            {
                if (this.SelectedLinkFilterCategoriesIds != null)
                {
                    return Resources_Design.txtActivatedFilters + " " + string.Join(" ", this.SelectedLinkFilterCategoriesIds);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Each category is checked exactly when its id is in the saved blob. Saved ids with no
        /// category are ignored, and categories missing from the blob become unchecked. Without a
        /// blob, or before categories exist, nothing changes and no filtering runs.
        /// </summary>
        public void SelectFilterFromBlob()
        {
            var blob = ProjectManagerService.GetBlob<IEnumerable<string>>(installation, BlobIdentifiers.GetLinkFilterBlobId()) as IEnumerable<string>;
            if (blob != null && this.LinkFilterCategories != null)
            {
                foreach (var linkFilterCategory in this.LinkFilterCategories)
                {
                    if (blob.Contains(linkFilterCategory.CategoryId))
                    {
                        linkFilterCategory.IsChecked = true;
                    }
                    else
                    {
                        linkFilterCategory.IsChecked = false;
                    }
                }
                this.Filtering();
            }
        }

        /// <summary>
        /// Filtering runs first so that the saved ids are the ones just applied.
        /// </summary>
        public void CategoriesChanged()
        {
            if (this.LinkFilterCategories != null)
            {
                this.Filtering();
                ProjectManagerService.SaveBlob(installation, BlobIdentifiers.GetLinkFilterBlobId(), this.SelectedLinkFilterCategoriesIds);
            }
        }

        public void Filtering()
        {
            if (this.LinkFilterCategories != null)
            {
                this.SelectedLinkFilterCategoriesIds = this.LinkFilterCategories.Where(c => c.IsChecked).Select(c => c.CategoryId);
                this.FilterLinks(this.SelectedLinkFilterCategoriesIds);
            }
        }

        /// <summary>
        /// Hides every channel of every product, lets every link on every floor apply the filter,
        /// and then lets each product re-check its channels. Hiding first means a channel shows
        /// only if a later step sets CanShow again.
        /// </summary>
        public void FilterLinks(IEnumerable<string> selectedFiltersIds)
        {
            this.GetAllProducts().ToList().ForEach(p => p.Channels.ToList().ForEach(c => c.CanShow = false));
            foreach (FloorViewModel floorVM in this.floors)
            {
                floorVM.Links.ToList().ForEach(l => l.FilterLink(selectedFiltersIds));
            }
            this.GetAllProducts().ToList().ForEach(p => p.FilterChannel(selectedFiltersIds));
        }

        /// <summary>
        /// Builds one view model per business category and replaces the whole collection. The
        /// initial check state comes from LinkCategoryViewModel.
        /// </summary>
        public void GetEveryLinkFilterCategory()
        {
            IEnumerable<LinkCategoryViewModel> linksFilters = BusinessCategory.GetBusinessCategories().Select(bc => new LinkCategoryViewModel(bc));

            this.LinkFilterCategories = new ObservableCollection<LinkCategoryViewModel>(linksFilters);
        }

        #endregion

        /// <summary>
        /// The first debug line is written on every call, but the _disposed guard lets the cleanup
        /// run only once. The instance removes its own event handlers and disposes every floor.
        /// Clearing floors raises CollectionChanged, so the handler switches back to the
        /// empty-floor message.
        /// </summary>
        private void Dispose(bool disposing)
        {
            _logger.Debug($"[{InstanceId}] DesignViewModel.Dispose()");

            if (this._disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.sceneCatalog != null)
                {
                    this.sceneCatalog.PropertyChanged -= this.SceneCatalog_PropertyChanged;
                }

                this.Scenes.CollectionChanged -= this.Scenes_CollectionChanged;
                this.PropertyChanged -= this.OnPropertyChanged;

                foreach (FloorViewModel fvm in this.floors)
                {
                    fvm.Dispose();
                }

                this.floors.Clear();
            }

            _disposed = true;
            _logger.Debug($"[{InstanceId}] DesignViewModel.Dispose() done");
        }
    }
}
