/*
 * Holds one controller's project settings as a bindable, JSON-saved object and keeps its
 * core-model bus device in step with them. Construction resolves services, creates the controller
 * bus device and a power supply, then attaches change handlers. From then on, every notified
 * change from the controller, its sub-configurations or its accounts goes through one handler.
 * That handler compares the value with the manager's ConfiguredController, marks the bus device
 * Discovered when it differs, and then saves unless the property is JsonIgnore. Changing the type
 * rebuilds the bus device but keeps its bus state, and admin-password edits live in instance fields.
 */
using JaldeMex.Omega.AppPreferences;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.AppSettings;
using JaldeMex.Omega.Services.Converters;
using JaldeMex.Omega.Services.Helpers;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.Services.Resources;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.Reflection;
using NLog;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Services.Controllers
{
    /// <summary>
    /// Represents a controller 
    /// </summary>
    public class Controller : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// These three fields belong to each Controller instance: the password-change flag and both
        /// new-password entries. The instance properties below read and write them and raise a
        /// change notification.
        /// </summary>
        private bool _passwordIsChanging = false;
        private string _passwordNew = string.Empty;
        private string _passwordNewRepeat = string.Empty;
        #region Internal Properties

        /// <summary>
        /// Represents the controller as seen by the backend logic (public API)
        /// </summary>
        private Welsaria.Omega.Core.Model.BusDevice welsariaDevice;
        /// <summary>
        /// indicates the representation of the controller product from the catalog
        /// </summary>
        private CatalogProduct controllerProduct;
        /// <summary>
        /// the controller manager, connected using Dependancy Injection
        /// </summary>
        private IControllerManager controllerManager;
        /// <summary>
        /// the IProductImageHelper, connected using Dependancy Injection
        /// </summary>
        private IProductImageHelper productImageHelper;
        /// <summary>
        /// the dialog service, connected using Dependancy Injection
        /// </summary>
        private IDialogService dialogService;

        #endregion
        #region Public Properties
        /// <summary>
        /// a list of additional user accounts
        /// </summary>
        public ObservableCollection<UserAccount> UserAccounts => _userAccounts;
        /// <summary>
        /// The controller name
        /// </summary>
        private string _name;
        /// <summary>
        /// A rename reaches the bus device only through the change handler, which copies the name
        /// into the core device. Before AddSubscriptions runs, setting this leaves the device's
        /// name untouched.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Built on every read from localized resource strings, as a title followed by bullet
        /// lines; it is kept out of the saved JSON.
        /// </summary>
        [JsonIgnore]
        public string ControllerNameToolTip => Resources_Preferences.toolTipControllerNameTitle + "\n• " + Resources_Preferences.toolTipControllerNameLine1 + "\n• " + Resources_Preferences.toolTipControllerNameLine2;

        /// <summary>
        /// The admin password.
        /// </summary>
        private string _password;
        /// <summary>
        /// Serialized through EncryptionJsonConverter. The parameterless constructor assigns its
        /// starting value before any handler is attached, so that assignment neither saves nor
        /// marks the device.
        /// </summary>
        [JsonConverter(typeof(EncryptionJsonConverter))]
        public string Password
        {
            get => _password;
            set
            {
                if (_password != value)
                {
                    _password = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Recomputed on each read by running the admin-password check on the stored password; only
        /// the Ok code counts as valid.
        /// </summary>
        [JsonIgnore]
        public bool PasswordIsValid
        {
            get
            {
                PasswordHelper passwordHelper = new PasswordHelper();
                var result = passwordHelper.AdminPasswordCheck(_password);

                return result.ErrorCode == PasswordValiationCode.Ok;
            }
        }

        [JsonIgnore]
        public string PasswordToolTip => Resources_Preferences.toolTipAdminPasswordTitle + "\n• " + Resources_Preferences.toolTipAdminPasswordLine1 + "\n• " + Resources_Preferences.toolTipAdminPasswordLine2 + "\n• " + Resources_Preferences.toolTipAdminPasswordLine3;

        /// <summary>
        /// Reads and writes this instance's flag. While the flag is false, edits to the
        /// new-password fields never mark the device Discovered.
        /// </summary>
        [JsonIgnore]
        public bool PasswordIsChanging
        {
            get => _passwordIsChanging;
            set
            {
                if (_passwordIsChanging != value)
                {
                    _passwordIsChanging = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Also raises PasswordNewRepeat, so bindings re-query the indexer for the repeat field,
        /// whose match check depends on this value.
        /// </summary>
        [JsonIgnore]
        public string PasswordNew
        {
            get => _passwordNew;
            set
            {
                if (_passwordNew != value)
                {
                    _passwordNew = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(PasswordNewRepeat));
                }
            }
        }

        /// <summary>
        /// Same text as PasswordToolTip, shown next to the new-password field.
        /// </summary>
        [JsonIgnore]
        public string PasswordNewToolTip => Resources_Preferences.toolTipAdminPasswordTitle + "\n• " + Resources_Preferences.toolTipAdminPasswordLine1 + "\n• " + Resources_Preferences.toolTipAdminPasswordLine2 + "\n• " + Resources_Preferences.toolTipAdminPasswordLine3;

        /// <summary>
        /// Only validated against PasswordNew in the indexer. Being JsonIgnore, a change here runs
        /// the comparison step but never triggers a save.
        /// </summary>
        [JsonIgnore]
        public string PasswordNewRepeat
        {
            get => _passwordNewRepeat;
            set
            {
                if (_passwordNewRepeat != value)
                {
                    _passwordNewRepeat = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Same check as PasswordIsValid, applied to the pending new password instead of the stored
        /// one.
        /// </summary>
        [JsonIgnore]
        public bool NewPasswordIsValid
        {
            get
            {
                PasswordHelper passwordHelper = new PasswordHelper();
                var result = passwordHelper.AdminPasswordCheck(_passwordNew);

                return result.ErrorCode == PasswordValiationCode.Ok;
            }
        }

        /// <summary>
        /// Both conditions must hold: the new password passes the admin check, and the repeat is
        /// identical under ordinal string equality. Example: a valid value typed twice gives true,
        /// but a repeat that differs by one character gives false even though the new password
        /// itself is valid.
        /// </summary>
        [JsonIgnore]
        public bool NewPasswordIsOk
        {
            get
            {
                return NewPasswordIsValid && _passwordNew == _passwordNewRepeat;
            }
        }

        /// <summary>
        /// The controller type (as an logic based on an Enum)
        /// </summary>
        private EnumControllerType _type;
        /// <summary>
        /// Set directly when loading or through the ControllerType setter. AddCoreController
        /// switches on it to choose the catalog product, and the change handler compares it with
        /// the configured controller's Type.
        /// </summary>
        public EnumControllerType Type
        {
            get => _type;
            set
            {
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The controller type as in the string representation,
        /// with text associated with the controller type enum.
        /// </summary>
        private ControllerReference _controllerType;
        /// <summary>
        /// Not saved, so after loading only Type carries the model. Setting a real reference
        /// converts it to the enum, which raises Type's own notification first, and then rebuilds
        /// the bus device through ChangeControllerType. None is stored without touching Type.
        /// MobileAppConfigurationAvailable is re-announced because its result depends on Type.
        /// </summary>
        [JsonIgnore]
        public ControllerReference ControllerType
        {
            get => _controllerType;
            set
            {
                if (_controllerType != value)
                {
                    _controllerType = value;

                    if (value != ControllerReference.None)
                    {
                        Type = value.ToEnum();
                        ChangeControllerType();
                    }

                    OnPropertyChanged();

                    OnPropertyChanged(nameof(MobileAppConfigurationAvailable));
                }
            }
        }
        /// <summary>
        /// The language (as in string representation), "romanian", "spanich", "german", etc...
        /// </summary>
        private string _language = "english"; //default
        /// <summary>
        /// Stored as a lowercase name, the same form as the keys returned by GetAllLanguages.
        /// </summary>
        public string Language
        {
            get => _language;
            set
            {
                if (_language != value)
                {
                    _language = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// API related settings
        /// </summary>
        public ApiAccessSettings ApiAccessSettings { get; } = new ApiAccessSettings();
        /// <summary>
        /// mobile app related settings
        /// </summary>
        public MobileAppConfiguration MobileAppConfiguration { get; set; } = new MobileAppConfiguration();
        /// <summary>
        /// firmware upgrade settings
        /// </summary>
        public FirmwareUpgradeConfiguration FirmwareUpgradeConfiguration { get; set; } = new FirmwareUpgradeConfiguration();
        /// <summary>
        /// date and time settigns
        /// </summary>
        public DateTimeConfiguration DateTimeConfiguration { get; } = new DateTimeConfiguration();
        /// <summary>
        /// Ethernet settings
        /// </summary>
        public EthernetConfiguration EthernetConfiguration { get; } = new EthernetConfiguration();
        /// <summary>
        /// Modbus settings
        /// </summary>
        public ModbusConfiguration ModbusConfiguration { get; } = new ModbusConfiguration();
        /// <summary>
        /// CYTEZA settings
        /// </summary>
        public CytezaConfiguration CytezaConfiguration { get; } = new CytezaConfiguration();
        /// <summary>
        /// Zigbee settings
        /// </summary>
        public ZigbeeConfiguration ZigbeeConfiguration { get; }
        /// <summary>
        /// Indicates the controller type as an image
        /// </summary>
        private ImageSource _image;
        /// <summary>
        /// Filled by UpdateControllerImage from the catalog product's template reference and never
        /// saved.
        /// </summary>
        [JsonIgnore]
        public ImageSource Image
        {
            get => _image;
            set
            {
                if (!Equals(_image, value))
                {
                    _image = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Dependent on welsariaDevice, if the controller is configured (bus commissioned)
        /// </summary>
        public bool IsConfigured => welsariaDevice is not null && BusDeviceDesigner.IsConfigured(welsariaDevice);

        /// <summary>
        /// The controller power supply Mtn6930003 identifier in the core catalog
        /// </summary>
        private const string ControllerPowerSupplyProductId = "MTN693003";

        /// <summary>
        /// The hybrid module Lss10400 identifier in the core catalog
        /// </summary>
        private const string HybridModuleProductId = "LSS100400";

        /// <summary>
        /// all user accounts (main one included)
        /// </summary>
        private readonly ObservableCollection<UserAccount> _userAccounts = new ObservableCollection<UserAccount>();

        #endregion
        #region Initialization

        /// <summary>
        /// Services are resolved here from DIHelper. IsConfigured is read before any bus device
        /// exists, so Zigbee starts with false, and AddCoreController later pushes the real value.
        /// No handlers are attached, so an instance built only by this constructor neither saves
        /// nor tracks changes until AddSubscriptions is called.
        /// </summary>
        public Controller()
        {
            controllerManager = DIHelper.GetRequiredService<IControllerManager>() as IControllerManager;

            productImageHelper = DIHelper.GetRequiredService<IProductImageHelper>() as IProductImageHelper;
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            Password = "admin";
            ZigbeeConfiguration = new ZigbeeConfiguration(IsConfigured);
        }
        /// <summary>
        /// Order matters. The default type is chosen first so AddCoreController can pick the
        /// product, then the power supply is added to the installation. Subscriptions come last so
        /// that none of these setup steps triggers a save or a Discovered mark. Setting the default
        /// type also calls ChangeControllerType, which does nothing yet because no bus device
        /// exists.
        /// </summary>
        public Controller(ProjectTypeEnum projectType, Installation installation) : this()
        {
            InitializeDefaultControllerType(projectType);

            AddCoreController();
            AddPowerSupply(installation);

            AddSubscriptions();
        }

        /// <summary>
        /// Attaches the same handler to the controller itself, to every sub-configuration and to
        /// each account already in the list, plus the collection handler. Calling it more than once
        /// attaches everything again, and each change would then be handled and saved once per
        /// attachment.
        /// </summary>
        public void AddSubscriptions()
        {
            PropertyChanged += Configuration_PropertyChanged;
            MobileAppConfiguration.PropertyChanged += Configuration_PropertyChanged;
            FirmwareUpgradeConfiguration.PropertyChanged += Configuration_PropertyChanged;
            DateTimeConfiguration.PropertyChanged += Configuration_PropertyChanged;
            EthernetConfiguration.PropertyChanged += Configuration_PropertyChanged;
            ModbusConfiguration.PropertyChanged += Configuration_PropertyChanged;
            CytezaConfiguration.PropertyChanged += Configuration_PropertyChanged;
            ZigbeeConfiguration.PropertyChanged += Configuration_PropertyChanged;
            ApiAccessSettings.PropertyChanged += Configuration_PropertyChanged;
            UserAccounts.CollectionChanged += UserAccounts_CollectionChanged;
            foreach (var item in _userAccounts)
            {
                item.PropertyChanged += Configuration_PropertyChanged;
            }
        }

        /// <summary>
        /// Looks up the power supply in the DIN catalog by power bus type and id. When it is
        /// missing, the method logs, shows a warning and returns without adding anything, so
        /// construction still completes.
        /// </summary>
        private void AddPowerSupply(Installation installation)
        {
            var catalogProduct =
                CountryCatalog.Instance.CatalogDIN.FirstOrDefault(
                    p => p.BusType == BusType.Power &&
                         p.ProductId == ControllerPowerSupplyProductId);
            if (catalogProduct == null)
            {
                logger.Error("Add controller power supply error: MTN693003 not found in catalog.");
                dialogService.ShowDialog(
                     Resources_Controllers.txtErrorPowerSupply,
                     closePreviousDialogWindow: true,
                    title: Resources_Controllers.txtErrorTitle,
                    button: DialogServiceButtons.Ok,
                    icon: DialogServiceIcon.Warning);
                return;
            }
            // The device always goes into the first building; First throws if the installation has
            // none.
            var building = installation.GetBuildings().First();
            // The device is created first and the building's domain is marked modified afterwards,
            // the same create-then-modify pair used for the hybrid module.
            DomainDesigner.CreateBusDevice(building, catalogProduct, "controller power supply");
            DomainDesigner.ModifyDomain(building);
        }

        /// <summary>
        /// Does nothing if a hybrid module already exists on the TP bus, so repeated calls add at
        /// most one. Unlike the power-supply lookup, the catalog search here filters only by
        /// product id.
        /// </summary>
        public void AddHybridModule(Installation installation)
        {
            if (GetHybridModule(installation) != null)
                return;
            var catalogProduct =
                CountryCatalog.Instance.CatalogDIN.FirstOrDefault(
                    p => p.ProductId == HybridModuleProductId);
            // Same handling as a missing power supply: log, warn and return without adding a
            // device.
            if (catalogProduct == null)
            {
                logger.Error("The Hybrid module LSS100400 was not found in catalog.");
                dialogService.ShowDialog(
                    string.Format(Resources_Controllers.txtErrorHybridModule, HybridModuleProductId),
                    closePreviousDialogWindow: true,
                    title: Resources_Controllers.txtErrorTitle,
                    button: DialogServiceButtons.Ok,
                    icon: DialogServiceIcon.Warning);
                return;
            }
            // The module is labelled with the catalog product's localized label instead of a fixed
            // text.
            var label = Welsaria.Omega.Core.Library.Catalog.LocalizationManager.Label(catalogProduct);
            var building = installation.GetBuildings().First();

            DomainDesigner.CreateBusDevice(building, catalogProduct, label);
            DomainDesigner.ModifyDomain(building);
        }

        /// <summary>
        /// Removes the first hybrid module found, asking for physical deletion, and returns quietly
        /// when there is none.
        /// </summary>
        public void RemoveHybridModule(Installation installation)
        {
            var parent = GetHybridModule(installation);
            if (parent == null)
                return;
            var building = installation.GetBuildings().First();
            DomainDesigner.DeleteDevice(building, parent, true);
            DomainDesigner.ModifyDomain(building);
        }

        /// <summary>
        /// Searches every TP bus device of the installation, not only those of the first building,
        /// and matches on product id alone.
        /// </summary>
        private BusDevice GetHybridModule(Installation installation)
        {
            return installation.GetBusDevices(BusType.TP).FirstOrDefault(p => p.CatalogProduct.ProductId == HybridModuleProductId);
        }

        /// <summary>
        /// Central handler for every subscribed source. It first runs the comparison step, which
        /// may mark the bus device Discovered, and then saves the whole controller. The JsonIgnore
        /// check can only skip the save when the arguments are PropertyChangedExEventArgs; plain
        /// arguments carry no type, so they always lead to a save.
        /// </summary>
        private void Configuration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(sender, e);
            var changedEvent = e as PropertyChangedExEventArgs;
            if (changedEvent != null)
            {
                // The property is looked up on the type named in the arguments, not on the sender.
                // Example: a PasswordNew change on the controller finds Controller.PasswordNew,
                // which is JsonIgnore, so the Discovered check still runs but nothing is saved.
                var property =
                    changedEvent.PropertyType.GetProperty(e.PropertyName);
                if (property != null && Attribute.IsDefined(property, typeof(JsonIgnoreAttribute)))
                {
                    return;
                }
            }
            controllerManager.Save(this);
        }

        /// <summary>
        /// Any add, remove or reset of the account list becomes a change named UserAccounts on the
        /// collection type. ObservableCollection has no such property, so the ignore check finds
        /// nothing and the controller is always saved. No comparison branch matches that type
        /// either, so the bus state is left alone.
        /// </summary>
        void UserAccounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Configuration_PropertyChanged(sender,
                new PropertyChangedExEventArgs("UserAccounts", typeof(ObservableCollection<UserAccount>)));
        }

        /// <summary>
        /// The handler is attached before the account is added, so the Add itself raises the
        /// collection change and later edits to the account are caught as well. Accounts put into
        /// the list by other means are only watched if AddSubscriptions runs after they were added.
        /// </summary>
        public void AddUserAccount(UserAccount account)
        {
            account.PropertyChanged += Configuration_PropertyChanged;
            _userAccounts.Add(account);
        }

        /// <summary>
        /// Initializes the controller type with the default value
        /// depending on the project type.
        /// </summary>
        /// <param name="projectType">the project type (business or home)</param>
        private void InitializeDefaultControllerType(ProjectTypeEnum projectType)
        {
            // The Americas catalog always gets Fellerlynk, whatever the project type. Elsewhere,
            // Home projects get Homelynk and every other project type gets Spacelynk, matching the
            // choices GetAllTypes offers for each region.
            if (AppSettings.CountryCatalog.Instance.CatalogLocalization == AppPreferences.AppSettings.RegionCode.Americas)
            {
                ControllerType = ControllerReference.Fellerlynk;
            }
            else
            {
                if (projectType == ProjectTypeEnum.Home)
                {
                    ControllerType = ControllerReference.Homelynk;
                }
                else
                {
                    ControllerType = ControllerReference.Spacelynk;
                }
            }
        }

        /// <summary>
        /// Adds the controller as it is seen by the core.
        /// </summary>
        public void AddCoreController(bool replaceControllerType = false)
        {
            //adds a controller to a projects. Local scope.
            var project = Installation.Instance;

            // Each case reassigns ControllerType to match Type and picks the first AddOn catalog
            // product whose model contains that reference's model text. The reassignment goes
            // through the ControllerType setter, so if it differs from the stored reference it
            // also sets Type and runs ChangeControllerType.
            switch (Type)
            {
                case EnumControllerType.Homelynk:
                    ControllerType = ControllerReference.Homelynk;
                    controllerProduct = LibraryManager.Catalog.FirstOrDefault(
                        p => p.BusType == BusType.AddOn &&
                             p.Model.Contains(ControllerType.ToModel()));
                    break;
                case EnumControllerType.Spacelynk:
                    ControllerType = ControllerReference.Spacelynk;
                    controllerProduct = LibraryManager.Catalog.FirstOrDefault(
                        p => p.BusType == BusType.AddOn &&
                             p.Model.Contains(ControllerType.ToModel()));
                    break;
                case EnumControllerType.Fellerlynk:
                    ControllerType = ControllerReference.Fellerlynk;
                    controllerProduct = LibraryManager.Catalog.FirstOrDefault(
                        p => p.BusType == BusType.AddOn &&
                             p.Model.Contains(ControllerType.ToModel()));
                    break;

                // Any other Type throws, unless replaceControllerType is set; in that case the
                // controller falls back to Homelynk.
                default:
                    if (!replaceControllerType)
                    {
                        throw new ArgumentOutOfRangeException();
                    }

                    ControllerType = ControllerReference.Homelynk;
                    controllerProduct = LibraryManager.Catalog.FirstOrDefault(
                        p => p.BusType == BusType.AddOn &&
                             p.Model.Contains(ControllerType.ToModel()));
                    break;
            }
            // The controller is taken to be the first AddOn device of the first building. If one
            // exists it is adopted as it is and no new device is created; controllerProduct, found
            // above, then only supplies the image.
            var existingDevice = project?.GetBuildings().FirstOrDefault()?.GetBusDevices(BusType.AddOn).FirstOrDefault();
            if (existingDevice != null)
            {
                welsariaDevice = existingDevice;
                ZigbeeConfiguration.ControllerIsConfigured = IsConfigured;
                UpdateControllerImage();
                return;
            }
            // The catalog check comes only after the adoption path. A missing catalog product is
            // therefore tolerated when a device already exists, but it stops the creation of a new
            // one with an exception.
            if (controllerProduct == null)
            {
                var controllerAsText = ControllerReference.ControllerTypeToStr(Type);
                throw new InvalidOperationException(string.Format(
                    Resources_Controllers.txtUnableToAddControllerNotInCatalog,
                    controllerAsText));
            }

            // A null name becomes an empty string. The device is created with no building, and
            // ModifyDomain is also called with null, unlike the power supply and hybrid module,
            // which go into the first building.
            var name = _name ?? string.Empty;
            welsariaDevice = DomainDesigner.CreateBusDevice(null, controllerProduct, name);
            // ZigbeeConfiguration is given the configured state each time the bus device is
            // assigned, since its constructor only saw the state before any device existed.
            ZigbeeConfiguration.ControllerIsConfigured = IsConfigured;
            DomainDesigner.ModifyDomain(null);
            UpdateControllerImage();
        }

        /// <summary>
        /// Removes the core controller
        /// </summary>
        public void RemoveCoreController()
        {
            // Deletes the bus device from the first building of the current installation with
            // physical deletion, then clears the reference so IsConfigured reads false until a
            // device is added again.
            DomainDesigner.DeleteDevice(InstallationDesigner.GetInstallation().GetBuildings().First(), welsariaDevice, isPhysicalDeletion: true);
            welsariaDevice = null;
        }

        /// <summary>
        /// deletes existing controller and then adds a new 
        /// controller of the selected type
        /// </summary>
        private void ChangeControllerType()
        {
            // Only acts once a bus device exists; during construction it is skipped and
            // AddCoreController creates the device instead.
            if (welsariaDevice != null)
            {
                // The bus state is captured before removal and applied to the new device, so a
                // type change keeps the commissioning state. When handlers are attached, Type has
                // already been assigned and its handler may have marked the old device Discovered;
                // that Discovered state is then what carries over.
                var busState = welsariaDevice.BusState;
                RemoveCoreController();

                AddCoreController();

                BusDeviceDesigner.SetBusState(welsariaDevice, busState);
                UpdateControllerImage();
            }
        }

        private void UpdateControllerImage()
        {
            // Uses the image of the product's template reference. First throws if the product has
            // no template reference, and a missing product passes null to LoadImage.
            Image = productImageHelper.LoadImage(controllerProduct?.References.First(r => r.IsTemplate).Image);
        }

        /// <summary>
        /// Decides whether a change makes this controller differ from the manager's
        /// ConfiguredController. Most settings are compared with that configured copy, so setting a
        /// value back to the configured one marks nothing. Account and Modbus edits mark the device
        /// without any comparison. This method only ever sets Discovered and never reverts the
        /// state.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var changeState = false;
            // Read on every change. The comparisons below dereference it, so a configured
            // controller must be available whenever a compared property changes.
            var controller = controllerManager.ConfiguredController;

            if (e is PropertyChangedExEventArgs propertyChangedArgs)
            {
                // The branch is chosen by the property type carried in the arguments, so each
                // configuration object must raise PropertyChangedExEventArgs naming its own type
                // to be compared. Unknown types and property names fall through without any state
                // change.
                if (propertyChangedArgs.PropertyType == typeof(Controller))
                {
                    switch (e.PropertyName)
                    {
                        case nameof(Type):
                            changeState = controller.Type != Type;
                            break;
                        case nameof(Name):
                            // The name is compared with the bus device, not with the configured
                            // controller. A differing name is copied into the device, the device
                            // is modified and the state is marked; renaming to the device's
                            // current name changes nothing.
                            if (welsariaDevice is not null && welsariaDevice.Name != _name)
                            {
                                welsariaDevice.Name = _name;
                                BusDeviceDesigner.ModifyDevice(welsariaDevice);
                                changeState = true;
                            }
                            break;
                        case nameof(Language):
                            changeState = controller.Language != Language;
                            break;
                        case nameof(Password):
                            changeState = controller.Password != Password;
                            break;
                        // Password-change edits count only while a change is in progress and the
                        // new password is valid and repeated exactly. Example: typing the repeat
                        // until it matches a valid new password marks the device, while a
                        // mismatched repeat does not.
                        case nameof(PasswordIsChanging):
                        case nameof(PasswordNew):
                        case nameof(PasswordNewRepeat):
                            changeState = PasswordIsChanging && NewPasswordIsOk;
                            break;
                        default:
                            break;
                    }
                }
                else if (propertyChangedArgs.PropertyType == typeof(MobileAppConfiguration))
                {
                    switch (e.PropertyName)
                    {
                        case nameof(MobileAppConfiguration.CloudConnectivityEnabled):
                            changeState = controller.MobileAppConfiguration.CloudConnectivityEnabled != MobileAppConfiguration.CloudConnectivityEnabled;
                            break;
                        case nameof(MobileAppConfiguration.AutomaticUpdatesEnabled):
                            changeState = controller.MobileAppConfiguration.AutomaticUpdatesEnabled != MobileAppConfiguration.AutomaticUpdatesEnabled;
                            break;
                        default:
                            break;
                    }
                }
                else if (propertyChangedArgs.PropertyType == typeof(FirmwareUpgradeConfiguration))
                {
                    switch (e.PropertyName)
                    {
                        case nameof(FirmwareUpgradeConfiguration.FirmwareUpgradeEnabled):
                            changeState = controller.FirmwareUpgradeConfiguration.FirmwareUpgradeEnabled != FirmwareUpgradeConfiguration.FirmwareUpgradeEnabled;
                            break;
                        default:
                            break;
                    }
                }
                else if (propertyChangedArgs.PropertyType == typeof(DateTimeConfiguration))
                {
                    switch (e.PropertyName)
                    {
                        case nameof(DateTimeConfiguration.Zone):
                            changeState = controller.DateTimeConfiguration.Zone != DateTimeConfiguration.Zone;
                            break;
                        default:
                            break;
                    }
                }
                else if (propertyChangedArgs.PropertyType == typeof(EthernetConfiguration))
                {
                    switch (e.PropertyName)
                    {
                        case nameof(EthernetConfiguration.Protocol):
                            changeState = controller.EthernetConfiguration.Protocol != EthernetConfiguration.Protocol;
                            break;
                        case nameof(EthernetConfiguration.IPAddress):
                            changeState = controller.EthernetConfiguration.IPAddress != EthernetConfiguration.IPAddress;
                            break;
                        case nameof(EthernetConfiguration.NetworkMask):
                            changeState = controller.EthernetConfiguration.NetworkMask != EthernetConfiguration.NetworkMask;
                            break;
                        case nameof(EthernetConfiguration.GatewayIP):
                            changeState = controller.EthernetConfiguration.GatewayIP != EthernetConfiguration.GatewayIP;
                            break;
                        case nameof(EthernetConfiguration.Dns1):
                            changeState = controller.EthernetConfiguration.Dns1 != EthernetConfiguration.Dns1;
                            break;
                        case nameof(EthernetConfiguration.Dns2):
                            changeState = controller.EthernetConfiguration.Dns2 != EthernetConfiguration.Dns2;
                            break;
                        default:
                            break;
                    }
                }
                else if (propertyChangedArgs.PropertyType == typeof(CytezaConfiguration))
                {
                    switch (e.PropertyName)
                    {
                        case nameof(CytezaConfiguration.CytezaAddress):
                            changeState = controller.CytezaConfiguration.CytezaAddress != CytezaConfiguration.CytezaAddress;
                            break;
                        default:
                            break;
                    }
                }
                else if (propertyChangedArgs.PropertyType == typeof(ZigbeeConfiguration))
                {
                    switch (e.PropertyName)
                    {
                        case nameof(ZigbeeConfiguration.Channel):
                            changeState = controller.ZigbeeConfiguration.Channel != ZigbeeConfiguration.Channel;
                            break;
                        case nameof(ZigbeeConfiguration.PanId):
                            changeState = controller.ZigbeeConfiguration.PanId != ZigbeeConfiguration.PanId;
                            break;
                        case nameof(ZigbeeConfiguration.NetworkKey):
                            changeState = controller.ZigbeeConfiguration.NetworkKey != ZigbeeConfiguration.NetworkKey;
                            break;
                        case nameof(ZigbeeConfiguration.AutomaticNetworkCloseTimeInMinutes):
                            changeState = controller.ZigbeeConfiguration.AutomaticNetworkCloseTimeInMinutes != ZigbeeConfiguration.AutomaticNetworkCloseTimeInMinutes;
                            break;
                        default:
                            break;
                    }
                }
                else if (propertyChangedArgs.PropertyType == typeof(UserAccount))
                {
                    // Account name and password edits always mark the device, without comparing
                    // against the configured controller.
                    switch (e.PropertyName)
                    {
                        case nameof(UserAccount.UserName):
                            changeState = true;
                            break;
                        case nameof(UserAccount.Password):
                            changeState = true;
                            break;
                        case nameof(UserAccount.RepeatPassword):
                            changeState = true;
                            break;
                        default:
                            break;
                    }
                }
                else if (propertyChangedArgs.PropertyType == typeof(ModbusConfiguration))
                {
                    // Any change to one of these five Modbus settings marks the device, again with
                    // no comparison.
                    switch (e.PropertyName)
                    {
                        case nameof(ModbusConfiguration.Enabled):
                        case nameof(ModbusConfiguration.Parity):
                        case nameof(ModbusConfiguration.Bitrate):
                        case nameof(ModbusConfiguration.DuplexMode):
                        case nameof(ModbusConfiguration.AutoConfigure):
                            changeState = true;
                            break;
                        default:
                            break;
                    }
                }
            }
            if (changeState)
            {
                BusDeviceDesigner.SetBusState(welsariaDevice, BusDeviceBusState.Discovered);
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// The Message properties hold the latest validation text for display, and the indexer sets
        /// them as a side effect of each check. They are JsonIgnore, so updating them runs the
        /// change handler but never saves.
        /// </summary>
        private string _messagePassword = string.Empty;
        [JsonIgnore]
        public string MessagePassword
        {
            get => _messagePassword;
            set
            {
                if (_messagePassword != value)
                {
                    _messagePassword = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _messagePasswordNew = string.Empty;
        [JsonIgnore]
        public string MessagePasswordNew
        {
            get => _messagePasswordNew;
            set
            {
                if (_messagePasswordNew != value)
                {
                    _messagePasswordNew = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _messagePasswordNewRepeat = string.Empty;
        [JsonIgnore]
        public string MessagePasswordNewRepeat
        {
            get => _messagePasswordNewRepeat;
            set
            {
                if (_messagePasswordNewRepeat != value)
                {
                    _messagePasswordNewRepeat = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _messageControllerName = string.Empty;
        [JsonIgnore]
        public string MessageControllerName
        {
            get => _messageControllerName;
            set
            {
                if (_messageControllerName != value)
                {
                    _messageControllerName = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// An empty name counts as valid; only non-empty names go through ControllerNameHelper, the
        /// same rule the indexer applies to Name.
        /// </summary>
        [JsonIgnore]
        public bool ControllerNameIsValid => string.IsNullOrEmpty(_name) || ControllerNameHelper.IsControllerNameValid(_name);

        /// <summary>
        /// There is no object-level error; all validation is per property through the indexer.
        /// </summary>
        [JsonIgnore]
        public string Error => null;

        /// <summary>
        /// IDataErrorInfo indexer, queried by bindings for each column. Each case returns an empty
        /// string when the value is valid and an error text otherwise, and copies that text into
        /// the matching Message property. Columns not listed always return an empty string.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                var result = string.Empty;
                switch (columnName)
                {
                    case nameof(Password):
                        // The stored password gets a fixed weak-password text, while the new
                        // password below shows the helper's own error message.
                        var originalPasswordResult = new PasswordHelper().AdminPasswordCheck(Password);
                        if (originalPasswordResult.ErrorCode == PasswordValiationCode.Ok)
                        {
                            result = string.Empty;
                            MessagePassword = string.Empty;
                        }
                        else
                        {
                            result = Resources_Preferences.txtPasswordWeak;
                            MessagePassword = result;
                        }
                        break;
                    case nameof(PasswordNew):
                        var passwordResult = new PasswordHelper().AdminPasswordCheck(PasswordNew);
                        if (passwordResult.ErrorCode == PasswordValiationCode.Ok)
                        {
                            result = string.Empty;
                            MessagePasswordNew = string.Empty;
                        }
                        else
                        {
                            result = passwordResult.ErrorMessage;
                            MessagePasswordNew = result;
                        }
                        break;
                    case nameof(PasswordNewRepeat):
                        // An exact match is required; two empty fields count as equal and produce
                        // no message.
                        if (PasswordNewRepeat.Equals(PasswordNew))
                        {
                            MessagePasswordNewRepeat = string.Empty;
                        }
                        else
                        {
                            result = Resources_Preferences.txtDifferentPasswords;
                            MessagePasswordNewRepeat = result;
                        }
                        break;
                    case nameof(Name):
                        if (string.IsNullOrEmpty(Name) || ControllerNameHelper.IsControllerNameValid(Name))
                        {
                            result = string.Empty;
                            MessageControllerName = string.Empty;
                        }
                        else
                        {
                            result = Resources_Preferences.txtControllerNameInvalid;
                            MessageControllerName = result;
                        }
                        break;
                }
                return result;
            }
        }
        #endregion
        #region Public API
        public static IEnumerable<ControllerReference> GetAllTypes()
        {
            // Outside the Americas the choice is Homelynk or Spacelynk; in the Americas,
            // Fellerlynk takes Homelynk's place. Each call returns a new list.
            if (AppSettings.CountryCatalog.Instance.CatalogLocalization != AppPreferences.AppSettings.RegionCode.Americas)
            {
                return new List<ControllerReference> { ControllerReference.Homelynk, ControllerReference.Spacelynk };
            }

            return new List<ControllerReference> { ControllerReference.Fellerlynk, ControllerReference.Spacelynk };
        }

        public static Dictionary<string, string> GetAllLanguages()
        {
            var languages = new Dictionary<string, string>();
            // Keys are the enum names in lowercase, the form stored in Language. Each value is the
            // localized text, or the enum name itself when the resource has no entry.
            foreach (var languageName in Enum.GetNames(typeof(ControllerLanguage)))
            {
                // Case-insensitive lookup lets an enum name match a resource key that differs only
                // in case. The flag is set on the shared ResourceManager, so it also affects every
                // other lookup through it.
                Resources.ControllerLanguage.ResourceManager.IgnoreCase = true;
                var languageText = Resources.ControllerLanguage.ResourceManager.GetString(languageName);
                languages[languageName.ToLower()] = languageText ?? languageName;
            }

            return languages;
        }

        /// <summary>
        /// Recomputed from the current project on every read and never cached. It is true only for
        /// a Homelynk controller in a project whose catalog code or customer country is one of
        /// those listed.
        /// </summary>
        public bool MobileAppConfigurationAvailable
        {
            get
            {
                var country = ProjectManagerService.CurrentProject.Project.CustomerCountry;
                var catalog = ProjectManagerService.CurrentProject.Project.ProjectPreferences.Catalog;
                var isSupportedRegion = false;
                // Either condition is enough: a listed catalog code or a listed customer country
                // sets isSupportedRegion.
                if (catalog == "DE" || catalog == "FR" || catalog == "IT" || catalog == "SE" || catalog == "ES" ||
                    country == AppPreferences.AppSettings.CountryEnum.Brazil || country == AppPreferences.AppSettings.CountryEnum.Columbia ||
                    country == AppPreferences.AppSettings.CountryEnum.Egypt || country == AppPreferences.AppSettings.CountryEnum.Mexico ||
                    country == AppPreferences.AppSettings.CountryEnum.UnitedArabEmirates)
                {
                    isSupportedRegion = true;
                }

                // Example: a Spacelynk controller in a project with catalog DE gives isSupportedRegion
                // true but isHomelynk false, so the result is false.
                var isHomelynk = Type == EnumControllerType.Homelynk;

                return isSupportedRegion && isHomelynk;
            }
        }
        #endregion

    }
}
