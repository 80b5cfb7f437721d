/*
 * Wraps one bus device of an electrical panel for the UI. The second constructor creates a CYTEZA
 * device, an extension module of a master, or a Modbus device from a catalog product. The first
 * constructor is followed by UpdateProductFromCore, which loads an existing device. Both paths
 * build ChannelContainer entries from the device's bus functions, and InitializeChannels also
 * attaches the first connected load to each entry. ChannelDisplayList filters that list by bus
 * type, names are numbered after the highest trailing number among similar names, ShowDetails is
 * stored as a project blob keyed by the device id, and the parameter dialogs rebuild the channels
 * when they close.
 */
using NLog;
using JaldeMex.Omega.Common.Controls.Catalog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.CommonProtocol;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Services.CytezaTopology;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.ProjectManagement.UiState;
using JaldeMex.Omega.UI.Panels.ActuatorParameters;
using JaldeMex.Omega.UI.Panels.Actuators;
using JaldeMex.Omega.UI.Panels.Domains;
using JaldeMex.Omega.UI.Panels.Resources;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace JaldeMex.Omega.UI.Panels.ActuatorCatalog
{
    /// <summary>
    /// The viewModel for an actuator used in a panel
    /// </summary>
    public class ActuatorViewModel : CatalogProductViewModel
    {
        /// <summary>
        /// Used to log an extension module created without a master, a null device passed to
        /// UpdateProductFromCore, and naming a device outside a panel domain.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private string actuatorName;
        private string masterDescription;
        private bool showDetails;
        private ActuatorParameterViewModel actuatorParams;
        private string totalNumberchannel;
        private string totalDisplayNumberchannel;
        private bool isActuatorWithBasicParameters;
        /// <summary>
        /// Backing list shared by ChannelList and ChannelDisplayList; it is replaced, not cleared,
        /// by RefreshChannelList and InitializeChannels, so consumers holding the old collection
        /// keep the old entries.
        /// </summary>
        private ObservableCollection<ChannelContainer> channelList;
        /// <summary>
        /// Installation obtained at construction; it scopes the blob that stores the ShowDetails UI
        /// state.
        /// </summary>
        private readonly Installation installation;
        /// <summary>
        /// Set only for extension modules; its ChannelList is the source from which this extension
        /// takes the channels it owns.
        /// </summary>
        private ActuatorViewModel masterActuatorViewModel;
        private readonly ActuatorsUrlConfig urlConfig;

        private ICommand editBasicParameters;
        private ICommand editAdvancedParameters;

        private ICytezaTopologyManager cytezaTopologyManager;
        private IDeviceHelper deviceHelper;
        private IDialogService dialogService;

        private BusDevice actuator;
        /// <summary>
        /// Number of extensions found for the current device, recomputed only when Actuator is
        /// assigned a different reference; a CYTEZA device with a count above zero hides extension
        /// channels from its display list.
        /// </summary>
        private int extensionsCount;

        /// <summary>
        /// The master ActuatorViewModel (only used for the extensions)
        /// </summary>
        public ActuatorViewModel MasterActuatorViewModel
        {
            get
            {
                return masterActuatorViewModel;
            }
            set
            {
                masterActuatorViewModel = value;
            }
        }

        /// <summary>
        /// The name of the actuator
        /// </summary>
        public string ActuatorName
        {
            get
            {
                return actuatorName;
            }
            set
            {
                // Null or empty values are ignored entirely, so the name, the model and the change
                // notification all stay as they were.
                if (!string.IsNullOrEmpty(value))  // don't allow an empty name
                {
                    actuatorName = value;
                    OnPropertyChanged("ActuatorName");

                    // set the value in the model

                    if (Actuator != null)
                    {
                        // Each accepted assignment is written to the model and committed with
                        // ModifyDevice, including the reload in UpdateProductFromCore that assigns
                        // the name the device already has.
                        Actuator.Name = actuatorName;
                        BusDeviceDesigner.ModifyDevice(Actuator);
                    }
                }
            }
        }

        public BitmapSource Icon
        {
            get
            {
                // Stays null when there is no device or no catalog product; otherwise a fresh
                // CatalogProductViewModel is built on every read just to get its medium icon, and
                // assignments are ignored.
                BitmapSource iconFullSource = null;

                if (Actuator != null && Actuator.CatalogProduct != null)
                {
                    var catalogProductViewModel = new CatalogProductViewModel(Actuator.CatalogProduct);

                    iconFullSource = catalogProductViewModel.IconMediumSource;
                }

                return iconFullSource;
            }
            set
            {

            }
        }

        /// <summary>
        /// Set to true if this actuator should display its function. 
        /// When it's not the case, it means that it's a master and only
        /// its extensions display their functions
        /// </summary>
        public bool ShowDetails
        {
            get => showDetails;
            set
            {
                // Notifies only on a real change, and the change notification is what triggers
                // saving the UI state through ActuatorViewModel_PropertyChanged.
                if (value != showDetails)
                {
                    showDetails = value;
                    OnPropertyChanged("ShowDetails");
                }
            }
        }

        /// <summary>
        /// Return the bus function prefix to identify it's a function for extensions
        /// or null if it's not
        /// </summary>
        /// <param name="busFunction">BusFunction</param>
        /// <returns></returns>
        private static string GetExtensionBusFunctionPrefix(BusFunction busFunction)
        {
            // Extension functions are recognized only by their channel id starting with the
            // "optimus.ext" text; for example "optimus.ext2.out" yields the prefix and "relay.1"
            // yields null.
            string busFunctionGlobalId = busFunction.Channel.Id;
            if (!string.IsNullOrEmpty(busFunctionGlobalId))
            {
                string optimusExtPrefix = @"optimus.ext";
                if (busFunctionGlobalId.IndexOf(optimusExtPrefix) == 0)
                {
                    return optimusExtPrefix;
                }
            }

            return null;
        }

        /// <summary>
        /// Check if the given busFunction belongs to the given extensionDevice
        /// </summary>
        /// <param name="busFunction">The busFunction</param>
        /// <param name="extensionDevice">The extensionDevice</param>
        /// <returns></returns>
        private static bool BelongsToExtension(BusFunction busFunction, ExtensionDevice extensionDevice)
        {
            // Parses the extension position between the prefix and the next dot. For
            // "optimus.ext2.out" the remainder is "2.out", the dot is at index 1, so the position
            // is 2 and it matches an extension whose Position is 2. Without a later dot the result
            // is false, and a non-numeric segment makes short.Parse throw.
            string prefix = GetExtensionBusFunctionPrefix(busFunction);
            if (!string.IsNullOrEmpty(prefix))
            {
                string busFunctionGlobalId = busFunction.Channel.Id.Substring(prefix.Length);
                int indexOfNextSeparator = busFunctionGlobalId.IndexOf('.');
                if (indexOfNextSeparator > -1)
                {
                    var position = short.Parse(busFunctionGlobalId.Substring(0, indexOfNextSeparator));
                    return position == extensionDevice.Position;
                }
            }

            return false;
        }

        /// <summary>
        /// Compute the channel list specific to an actuator that is only used if we
        /// are an extension for a Master RGBDim. In this case, we have an extension device and the channels 
        /// are available via the masterViewModel.
        /// </summary>
        /// <returns>The list of channel in its new value</returns>
        public ObservableCollection<ChannelContainer> GetMasterExtensionsChannelList(ObservableCollection<ChannelContainer> list)
        {
            // A null list is passed back unchanged; ChannelDisplayList then calls Count on the
            // result, so a list must be built before the display list is read.
            if (list == null)
            {
                // no modification of the list
                return list;
            }

            // An extension module ignores its own list and takes the master's channels whose
            // function position matches its ExtensionDevice. The entries are the master's own
            // ChannelContainer objects marked IsExtension, not copies. The result is empty when
            // the physical device is not an ExtensionDevice or no master view model is set.
            if (Actuator.BusType == BusType.OptimusExtension)
            {
                ObservableCollection<ChannelContainer> clonedList = new ObservableCollection<ChannelContainer>();
                // test if we have an extensionDevice
                ExtensionDevice extensionDevice = Actuator.PhysicalDevice as ExtensionDevice;
                if (extensionDevice != null && masterActuatorViewModel != null)
                {
                    foreach (ChannelContainer channel in masterActuatorViewModel.ChannelList)
                    {
                        if (BelongsToExtension(channel.Function, extensionDevice))
                        {
                            channel.IsExtension = true;
                            clonedList.Add(channel);
                        }
                    }
                }

                return clonedList;
            }
            else if (Actuator.BusType == BusType.CYTEZA && extensionsCount > 0)
            {
                // A CYTEZA device with extensions keeps only the channels without the extension
                // prefix and clears IsExtension on them, so the master shows its own channels and
                // the extensions show theirs. Every other case returns the list untouched.
                ObservableCollection<ChannelContainer> newList = new ObservableCollection<ChannelContainer>();
                foreach (ChannelContainer channel in list)
                {
                    if (String.IsNullOrEmpty(GetExtensionBusFunctionPrefix(channel.Function)))
                    {
                        channel.IsExtension = false;
                        newList.Add(channel);
                    }
                }

                return newList;
            }

            return list;
        }

        /// <summary>
        /// Is the model not visible either hyperlink or image
        /// </summary>
        public bool IsModelVisible
        {
            // Always the inverse of IsModelVisibleAsLink; assignments to either property are
            // ignored.
            get => !IsModelVisibleAsLink;
            set
            {
            }
        }

        /// <summary>
        /// Is the model visible as hyperlink or not
        /// </summary>
        public bool IsModelVisibleAsLink
        {
            get
            {
                var isModelVisibleAsLink = false;

                // The model is shown as a link only when the catalog product exists and has a
                // non-empty id, which is the same condition UserGuideLink uses to build its link.
                if (Actuator.CatalogProduct != null && 
                        !string.IsNullOrEmpty(Actuator.CatalogProduct.Id))
                {
                    isModelVisibleAsLink = true;
                }

                return isModelVisibleAsLink;
            }
            set
            {
            }
        }

        /// <summary>
        /// Get the User Guide link
        /// </summary>
        public string UserGuideLink
        {
            get
            {
                var link = "";

                // Empty when there is no catalog product id; otherwise the id is appended to a
                // fixed base address.
                if (Actuator.CatalogProduct != null &&
                        !string.IsNullOrEmpty(Actuator.CatalogProduct.Id))
                {
                    link = @"https://www.product-guides.example/ref=" +
                                                    Actuator.CatalogProduct.Id;
                }

                return link;
            }
            set
            {
            }
        }

        /// <summary>
        /// Is the warning image visible or not
        /// </summary>
        public bool IsWarningVisible
        {
            get
            {
                var isWarningImageVisible = false;
                if (urlConfig != null && Actuator != null)
                {
                    // Only extension modules and CYTEZA devices can show the warning, and the decision per
                    // product id is delegated to the URL configuration; Modbus devices, a missing
                    // configuration or a missing catalog product give false.
                    if (Actuator.BusType == BusType.OptimusExtension || Actuator.BusType == BusType.CYTEZA)
                    {
                        if (Actuator.CatalogProduct != null)
                        {
                            isWarningImageVisible = urlConfig.IsWarningVisible(Actuator.CatalogProduct.Id);
                        }
                    }
                }

                return isWarningImageVisible;
            }
        }

        /// <summary>
        /// Is the "discontinued product" image visible or not
        /// </summary>
        public bool IsDiscontinuedProductVisible
        {
            get
            {
                // True when at least one reference of the catalog product is deprecated; a product
                // with no references gives false, because All is true on an empty sequence.
                return !Actuator.CatalogProduct.References.All(r => !r.IsDeprecated);
            }
        }

        /// <summary>
        /// The channel number to display
        /// </summary>
        public string TotalDisplayChannelNumber
        {
            get => totalDisplayNumberchannel;
            set
            {
                if (totalDisplayNumberchannel != value)
                {
                    totalDisplayNumberchannel = value;
                    OnPropertyChanged("TotalDisplayChannelNumber");
                }
            }
        }

        /// <summary>
        /// The selected channel List
        /// </summary>
        public ObservableCollection<ChannelContainer> ChannelDisplayList
        {
            get
            {
                // Recomputed on every read: the filtered list is rebuilt and
                // TotalDisplayChannelNumber is updated as a side effect, counting only visible
                // entries. For example, 3 visible out of 4 entries gives "3".
                ObservableCollection<ChannelContainer> finalList = GetMasterExtensionsChannelList(channelList);

                TotalDisplayChannelNumber = finalList.Count(c => c.IsVisible == true).ToString();

                return finalList;
            }
            set
            {
                // Writes the same backing field as ChannelList, so assigning either property
                // replaces both lists.
                channelList = value;
                OnPropertyChanged("ChannelDisplayList");
            }
        }

        /// <summary>
        /// The complete channel List
        /// </summary>
        public ObservableCollection<ChannelContainer> ChannelList
        {
            get => channelList;
            set
            {
                channelList = value;
                OnPropertyChanged("ChannelList");
            }
        }

        public string Master
        {
            get => masterDescription;
            set
            {
                masterDescription = value;
                OnPropertyChanged("Master");
            }
        }

        public ActuatorParameterViewModel ActuatorParams
        {
            get => actuatorParams;
            set
            {
                actuatorParams = value;
                OnPropertyChanged("ActuatorParams");
            }
        }

        /// <summary>
        /// The number of channel
        /// </summary>
        public string TotalChannelNumber
        {
            get => totalNumberchannel;
            set
            {
                if (totalNumberchannel != value)
                {
                    totalNumberchannel = value;
                    OnPropertyChanged("TotalChannelNumber");
                }
            }
        }

        public bool IsActuatorWithBasicParameters
        {
            get => isActuatorWithBasicParameters;
            set
            {
                if (isActuatorWithBasicParameters != value)
                {
                    isActuatorWithBasicParameters = value;
                    OnPropertyChanged("IsActuatorWithBasicParameters");
                }
            }
        }

        public string ActuatorModel { get; set; }

        /// <summary>
        /// The corresponding actuator that was created in the address space
        /// </summary>
        public BusDevice Actuator
        {
            get => actuator;
            set
            {
                if (actuator == value)
                {
                    return;
                }

                actuator = value;
                // The extension count is taken once per new device; extensions added later are not
                // counted until a different device is assigned. With no device, or no extension
                // list, the count is 0.
                extensionsCount = (actuator != null ? OptimusDesigner.GetExtensions(actuator) : null)?.Count ?? 0;
            }
        }

        public IReadOnlyCollection<BusFunction> Functions { get; private set; }

        /// <summary>
        /// The product corresponding to the device
        /// </summary>
        public Product Product { get; set; }

        /// <summary>
        /// Gets an object that provides access to the panel model
        /// </summary>
        public Panel Panel { get; }

        public ICommand EditBasicParameters
        {
            get
            {
                return editBasicParameters ?? (editBasicParameters = 
                                                new DelegateCommand(EditBasicParametersExecute));
            }
        }

        public ICommand EditAdvancedParameters
        {
            get
            {
                return editAdvancedParameters ?? (editAdvancedParameters = 
                                                new DelegateCommand(EditAdvancedParametersExecute));
            }
        }

        /// <summary>
        /// Add the CYTEZA device to the given domain from the given productModel
        /// </summary>
        /// <param name="domain">The domain in which the device must be added</param>
        /// <param name="productModel">The model corresponding to the device to add</param>
        /// <param name="tempActuatorName">The temporary name of the device</param>
        private void AddCytezaDevice(Domain domain, CatalogProduct productModel,
                                                                string tempActuatorName)
        {
            // A line is created through the topology manager before the device, because the device
            // helper needs the line to place the new CYTEZA device; the two numeric arguments are
            // fixed values passed through as they stand.
            var line = this.cytezaTopologyManager.CreateLine(0);

            this.Actuator = this.deviceHelper.CreateDevice(domain, productModel, tempActuatorName,
                                line, 4, 0);
        }

        /// <summary>
        /// Add the CYTEZA extension device to the given domain from the given productModel
        /// Assume that we are using a CYTEZA device
        /// </summary>
        /// <param name="domain">The domain in which the device must be added</param>
        /// <param name="productModel">The model corresponding to the device to add</param>
        /// <param name="tempActuatorName">The temporary name of the device</param>
        /// <param name="master">The corresponding master bus Device</param>
        private void AddCytezaDeviceExtension(Domain domain, CatalogProduct productModel,
                                        string tempActuatorName, BusDevice master,
                                        ActivationProcessor proc = null)
        {
            // The new device is created against the master bus device and the optional activation
            // processor, so it is linked to that master rather than placed on its own line.
            this.Actuator = this.deviceHelper.CreateDeviceExtension(domain, productModel,
                                tempActuatorName, master, proc);
        }

        /// <summary>
        /// Add the modbus device to the given domain from the given productModel
        /// </summary>
        /// <param name="domain">The domain in which the device must be added</param>
        /// <param name="productModel">The model corresponding to the device to add</param>
        /// <param name="tempActuatorName">The temporary name of the device</param>
        private void AddModbusDevice(Domain domain, CatalogProduct productModel,
                                                                string tempActuatorName)
        {
            Actuator = DomainDesigner.CreateModbusDevice(domain, productModel, tempActuatorName);
        }

        public ActuatorViewModel(Panel panel, ActuatorsUrlConfig urlConfig)
        {
            // Services must be resolved first, since the device creation and image loading in the
            // other constructor use them; this constructor creates no device, and the caller is
            // expected to load one through UpdateProductFromCore.
            InitializeServices();

            this.urlConfig = urlConfig;
            this.Panel = panel;
            this.installation = InstallationDesigner.GetInstallation();
        }

        /// <summary>
        /// Instantiate a new object for a bus product
        /// </summary>
        /// <param name="panel">The panel</param>
        /// <param name="domain">The domain in which we want to add the device</param>
        /// <param name="productModel">The corresponding productModel</param>
        public ActuatorViewModel(Domain domain, CatalogProduct productModel, Panel panel,
                                ActuatorViewModel masterViewModel, ActuatorsUrlConfig urlConfig)
                                : base(productModel)
        {
            InitializeServices();

            this.urlConfig = urlConfig;
            this.Panel = panel;
            this.installation = InstallationDesigner.GetInstallation();
            this.MasterActuatorViewModel = masterViewModel;

            // Starts empty so that, when productModel is null, the name numbering runs on the
            // empty text.
            string tempActuatorName = "";

            if (productModel != null)
            {
                if (productModel.BusType == BusType.CYTEZA)
                {
                    this.AddCytezaDevice(domain, productModel, tempActuatorName);
                }
                else if (productModel.BusType == BusType.OptimusExtension)
                {
                    // An extension product is created only as an extension of a master. Without a
                    // master view model the error is logged and no device is created.
                    if (masterViewModel != null)
                    {
                        this.AddCytezaDeviceExtension(domain, productModel, tempActuatorName,
                                                                    masterViewModel.Actuator);
                        // The position in the description is the extension count of the master
                        // taken after the new extension was created.
                        UpdateMasterDescription(masterViewModel.Actuator,
                        OptimusDesigner.GetExtensions(masterViewModel.Actuator).Count);
                    }
                    else
                    {
                        logger.Error("ActuatorViewModel : Unknown master device for extension");
                    }
                }
                else if (productModel.BusType == BusType.Modbus)
                {
                    AddModbusDevice(domain, productModel, tempActuatorName);
                }

                // Without a created device there is nothing to list or name; the callers add the
                // view model only when its Actuator is not null.
                if (this.Actuator == null)
                {
                    return;
                }

                // Channels are built from the new device here without attaching loads, since a
                // freshly created device has none connected.
                RefreshChannelList();

                // The actuator name is not a global product name
                tempActuatorName = LocalizationManager.ShortLabel(Actuator.Product);

                // The first template reference of the product gives both the model text and the
                // image; First throws if the product has no template reference. For example, model
                // "AX4" and short label "Dimmer" give "AX4 Dimmer".
                var model = productModel.References.First(r => r.IsTemplate).Model;
                var fullModel = $"{model} {tempActuatorName}";

                this.ActuatorModel = fullModel;

                // Product image set for the UI
                var imagePath = productModel.References.First(r => r.IsTemplate).Image;

                this.Image = productImageHelper.LoadImage(imagePath, false, ImageSize.Medium, false);
            }

            // Numbering starts from the short label. With existing "Dimmer 1" and "Dimmer 3" in
            // the panel, this device is named "Dimmer 4".
            this.ActuatorName = ComputeNextActuatorName(tempActuatorName);

            this.IsActuatorWithBasicParameters = HasBasicParameters();

            // The event handler is attached only after this, so the initial value is not saved as
            // UI state.
            ShowDetails = true;

            this.PropertyChanged += ActuatorViewModel_PropertyChanged;
        }

        private void InitializeServices()
        {
            // Every service is resolved through the dependency injection helper; each call
            // requires its service to be registered.
            this.cytezaTopologyManager = DIHelper.GetRequiredService<ICytezaTopologyManager>() as ICytezaTopologyManager;
            this.deviceHelper = DIHelper.GetRequiredService<IDeviceHelper>() as IDeviceHelper;
            this.productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
        }

        /// <summary>
        /// Update the master description to add "extension x"
        /// </summary>
        /// <param name="masterDevice">The master device</param>
        /// <param name="position">The position of the extension</param>
        private void UpdateMasterDescription(BusDevice masterDevice, int position)
        {
            if (masterDevice != null)
            {
                // Builds text such as "Master 1 - Extension 2"; a null master leaves the
                // description unchanged.
                Master = masterDevice.Name + " - Extension " + position;
            }
        }

        /// <summary>
        /// Refresh the list of channels
        /// </summary>
        public void RefreshChannelList()
        {
            // Identities are assigned 1, 2, 3… in the order GetFunctions returns them;
            // EditParameters compares these sequences to detect a change in the channel set.
            this.ChannelList = new ObservableCollection<ChannelContainer>();
            int identity = 1;

            this.Functions = this.Actuator.GetFunctions();
            foreach (BusFunction busFunction in this.Functions)
            {
                ChannelList.Add(new ChannelContainer(busFunction, busFunction.Id, this, identity++));
            }
            // Only visible entries are counted, so the total can be lower than the number of
            // functions.
            TotalChannelNumber = ChannelList.Count(c => c.IsVisible == true).ToString();
        }

        private void ActuatorViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only ShowDetails changes are persisted; all other property changes are ignored here.
            if (e.PropertyName == "ShowDetails")
            {
                SetActuatorUiState();
            }
        }

        /// <summary>
        /// Update the productViewModel if the Core model has changed
        /// </summary>
        /// <param name="busDevice">The bus device</param>
        /// <param name="domain">The domain</param>
        public void UpdateProductFromCore(BusDevice busDevice, Domain domain)
        {
            if (busDevice != null)
            {
                // Assigning the device recomputes the extension count before the name, parameters
                // and channels below read it.
                this.Actuator = busDevice;

                this.Product = this.Actuator.Product;

                this.ActuatorName = this.Actuator.Name;

                IsActuatorWithBasicParameters = HasBasicParameters();

                // The stored ShowDetails is loaded before the handler is attached on the next
                // line, so loading does not write the same value straight back when no handler was
                // attached earlier.
                GetActuatorUiState();

                PropertyChanged += ActuatorViewModel_PropertyChanged;

                // The template reference is looked up with FirstOrDefault, so a product without
                // one keeps its previous model text and image instead of throwing. The model is
                // the template model followed by the short label when the device has a product.
                ProductReference template = Actuator.CatalogProduct.References.FirstOrDefault(r => r.IsTemplate);
                if (template != null)
                {
                    if (this.Actuator.Product != null)
                    {
                        ActuatorModel = template.Model + " " + LocalizationManager.ShortLabel(this.Actuator.Product);
                    }
                    else
                    {
                        ActuatorModel = template.Model;
                    }

                    var imagePath = template.Image;

                    // Set the source image from the model
                    Image = productImageHelper.LoadImage(imagePath, true, ImageSize.Medium, true);
                }

                // Rebuilding the channels here also attaches each channel's connected load, unlike
                // RefreshChannelList.
                InitializeChannels();

                if (busDevice.BusType == BusType.OptimusExtension)
                {
                    ExtensionDevice extensionDevice = busDevice.PhysicalDevice as ExtensionDevice;
                    if (extensionDevice != null)
                    {
                        // The master is found among all bus devices of the domain by matching the
                        // physical device id to the extension's MasterId; the first match is used.
                        // The description here uses the extension's own Position, not an extension
                        // count.
                        List<BusDevice> masterDevices = domain.GetBusDevices(BusType.None).Where(d => d.PhysicalDevice.DeviceId == extensionDevice.MasterId).ToList();

                        if (masterDevices != null && masterDevices.Count > 0)
                        {
                            UpdateMasterDescription(masterDevices[0], extensionDevice.Position);
                        }
                    }
                }
            }

            if (busDevice == null)
            {
                logger.Error("UpdateProductFromCore : trying to cast a load as a bus device, which is impossible");
            }
        }

        /// <summary>
        /// Initialize the channels
        /// </summary>
        public void InitializeChannels()
        {
            Functions = this.Actuator.GetFunctions();
            this.ChannelList = new ObservableCollection<ChannelContainer>();
            int identity = 1;
            foreach (BusFunction busFunction in Functions)
            {
                ChannelContainer newChannel = new ChannelContainer(busFunction,
                    busFunction.Id, this, identity++);

                IReadOnlyCollection<PanelConnector> panelConnectors = busFunction.GetPanelConnectors();
                PowerDevice load = null;
                // Connectors with no power device attached are deleted from their domain. The
                // first connector of the collection read before deletion then supplies the load,
                // and a load is attached only when that connector has one.
                if (panelConnectors != null && panelConnectors.Any() && panelConnectors.First() != null)
                {
                    foreach (PanelConnector panelConnector in panelConnectors)
                    {
                        if (panelConnector.GetPowerDevices(true).FirstOrDefault() == null)
                        {
                            // Something wrong in this case
                            PanelDesigner.DeletePanelConnector(panelConnector.Domain, panelConnector);
                        }
                    }
                    PanelConnector panel = panelConnectors.FirstOrDefault();
                    if (panel != null)
                    {
                        load = panel.GetPowerDevices(true).FirstOrDefault();
                    }

                    if (load != null)
                    {
                        if (ChannelList != null)
                        {
                            // The load is wrapped in its own product view model so the channel can
                            // show it; the function is assigned again to the same bus function it
                            // was built with.
                            var loadProduct = new LoadsProductViewModel(load);
                            newChannel.LoadAdded = loadProduct;
                            newChannel.Function = busFunction;
                        }
                    }
                }

                ChannelList.Add(newChannel);
            }


            // Counts only visible entries, as in RefreshChannelList.
            TotalChannelNumber = this.ChannelList.Count(c => c.IsVisible == true).ToString();
        }

        /// <summary>
        /// Test if a given device name represents a master device. This is based on the
        /// fact that the user can change the name
        /// </summary>
        /// <param name="name">The name of the device</param>
        /// <returns>true if it's a master device name, false otherwise</returns>
        private static bool IsMasterName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // The match is case-insensitive and may fall anywhere in the name, so "Master 2"
                // and "MyMaster 1" both count as master names.
                if (name.ToLower().IndexOf("master") > -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compute the next actuator name. The principle is that we look for existing actuators
        /// that begins with the name and find the highest number. The returned name is this number + 1
        /// If we are dealing with a master device, it's a special case where we look only and any
        /// master device
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private string ComputeNextActuatorName(string name)
        {
            int nextNumber = 1;
            bool nameIsMaster = IsMasterName(name);

            // Walks a snapshot of the panel's actuators. A candidate counts when its name starts
            // with the given name, or, for a master name, when it is any master name. Only a
            // trailing space-separated integer raises the result, so "Dimmer A" is skipped and
            // "Dimmer 7" makes the next number 8.
            foreach (ActuatorViewModel actuator in Panel.Actuators.ToList())
            {
                if ((nameIsMaster && IsMasterName(actuator.Actuator.Name))
                    || actuator.Actuator.Name.StartsWith(name))
                {
                    int number;
                    // The number is always at least 1, so a panel with no matching names gives
                    // "name 1".
                    if (int.TryParse(actuator.Actuator.Name.Split(' ').Last(), out number)
                        && number >= nextNumber)
                        nextNumber = number + 1;
                }
            }

            return name + " " + nextNumber;
        }

        /// <summary>
        /// Compute the new actuator name
        /// </summary>
        /// <param name="device">The device to name</param>
        public static void ComputeActuatorName(BusDevice device)
        {
            int nextNumber = 1;
            // The actuator name is the short label only (not the complete product name)
            string name = LocalizationManager.ShortLabel(device.Product);
            // Devices outside a panel domain are logged and left with their name unchanged.
            if (device.Domain.DomainType != DomainType.Panel)
            {
                logger.Error("Device is not in a panel.");
                return;
            }
            bool nameIsMaster = IsMasterName(name);

            // Same numbering rule as ComputeNextActuatorName, but taken over every bus device of
            // the domain instead of the panel's view models, and the result is committed straight
            // to the model.
            foreach (BusDevice viewModel in device.Domain.GetBusDevices(BusType.None).ToList())
            {
                if ((nameIsMaster && IsMasterName(viewModel.Name))
                    || viewModel.Name.StartsWith(name))
                {
                    int number;
                    if (int.TryParse(viewModel.Name.Split(' ').Last(), out number)
                        && number >= nextNumber)
                        nextNumber = number + 1;
                }
            }

            device.Name = name + " " + nextNumber;

            BusDeviceDesigner.ModifyDevice(device);
        }

        /// <summary>
        /// After moving an extension, repair its name
        /// </summary>
        public void RepairExtensionActuatorName()
        {
            // Only an extension module with a master view model is renamed, and only when the
            // master's name ends in a number.
            if (masterActuatorViewModel != null && Actuator.BusType == BusType.OptimusExtension)
            {
                ExtensionDevice extensionDevice = Actuator.PhysicalDevice as ExtensionDevice;
                if (extensionDevice != null)
                {
                    var masterActuator = masterActuatorViewModel.Actuator;
                    if (masterActuator != null && int.TryParse(masterActuator.Name.Split(' ').Last(), out int number))
                    {
                        // The actuator name is the short label only (not the complete product name)
                        string name = LocalizationManager.ShortLabel(Actuator.Product);

                        // The name combines the extension's short label, the master's trailing
                        // number and the extension position; for example, label "Ext", master
                        // "Master 2" and position 3 give "Ext 2-3".
                        Actuator.Name = name + " " + number + "-" + extensionDevice.Position;
                        BusDeviceDesigner.ModifyDevice(Actuator);
                        // The backing field is updated directly, so the model is committed once
                        // and no ActuatorName change notification is raised.
                        this.actuatorName = Actuator.Name;
                    }
                }
            }
        }

        /// <summary>
        /// Test if the device has at least one basic parameter
        /// </summary>
        /// <returns>true if it has at least one basic parameter, false otherwise</returns>
        private bool HasBasicParameters()
        {
            // Only the parameters returned by GetParameters(true) are checked, and the result
            // controls IsActuatorWithBasicParameters, which is set in both the constructor and
            // UpdateProductFromCore.
            return Actuator.GetParameters(true).Any(p => p.Definition.IsBasic);
        }

        /// <summary>
        /// Update the actuator UI state
        /// </summary>
        private void SetActuatorUiState()
        {
            // The blob is keyed by the device id, so each device keeps its own ShowDetails across
            // sessions; GetActuatorUiState reads it back.
            var actuatorUiState = new ActuatorUiState(ShowDetails);
            Services.ProjectManagement.
            ProjectManagerService.SaveBlob(installation,
                BlobIdentifiers.GetActuatorsUiStateBlobId(Actuator.Id), actuatorUiState);
        }

        /// <summary>
        /// Get the actuator UI state
        /// </summary>
        private void GetActuatorUiState()
        {
            object blob = Services.ProjectManagement.ProjectManagerService.GetBlob<ActuatorUiState>(installation, 
                                BlobIdentifiers.GetActuatorsUiStateBlobId(Actuator.Id));
            // A missing blob, or one that is not an ActuatorUiState, falls back to showing
            // details.
            if (blob == null)
            {
                ShowDetails = true;
            }
            else
            {
                var actuatorUiState = blob as ActuatorUiState;
                ShowDetails = actuatorUiState == null || actuatorUiState.ShowDetails;
            }
        }

        private void EditBasicParametersExecute()
        {
            EditParameters(true);
        }

        private void EditAdvancedParametersExecute()
        {
            EditParameters(false);
        }

        /// <summary>
        /// Edit the basic or the advanced parameters of the device
        /// </summary>
        /// <param name="isBasic">true to edit the basic parameters, false to edit the advanced parameters</param>
        private void EditParameters(bool isBasic)
        {
            // The channel identities are captured with ToList before the dialog, because
            // InitializeChannels replaces channelList afterwards and the comparison needs the old
            // sequence.
            var parameter = new ActuatorAdvancedParameters(this, isBasic);
            var orderedChannels = channelList.OrderBy(c => c.Identity)
                .Select(c => c.Identity)
                .ToList();

            // The dialog result is not checked, so the channels are rebuilt and the event is
            // published after both OK and Cancel.
            dialogService.ShowDialog(parameter, true,
                    Resources_Panel.titleEditActuatorParameters, DialogServiceButtons.OK |
                    DialogServiceButtons.CANCEL, DialogServiceIcon.Information, string.Empty,
                    string.Empty, null, true, null);

            InitializeChannels();

            var newOrderedChannels = channelList.OrderBy(c => c.Identity)
                .Select(c => c.Identity);

            // Identities are sequential from 1, so the comparison detects a change in the number
            // of channels. For example, [1,2,3,4] before and [1,2,3] after raise the display list
            // change, while equal counts do not.
            if (!orderedChannels.SequenceEqual(newOrderedChannels))
                OnPropertyChanged("ChannelDisplayList");

            // Published on every close, so other views can recompute which loads are not connected
            // after any channel rebuild.
            EventAggregator.Instance.Publish(new UpdateNotConnectedLoadsEventMessage());
        }
    }
}
