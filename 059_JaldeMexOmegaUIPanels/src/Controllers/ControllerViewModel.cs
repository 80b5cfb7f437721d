/*
 * Backs the controller settings panel: it loads the installation's controller through the
 * controller manager, exposes it and the option lists for binding, and derives view flags for
 * Modbus, Ethernet and duplex state from the model. The constructor and AddNewController follow
 * one pattern: subscribe to the PropertyChanged events of the controller and its sub-objects,
 * recompute the flags, then push the address and password into the shared Zigbee connection info.
 * RemoveExistingController works in a fixed order: stop while Zigbee devices exist, delete
 * schedulers and their links once the user confirms, delete the power supply and hybrid module,
 * unsubscribe, then clear and save. Each command is enabled only when a controller is present or
 * absent, as that command needs.
 */
namespace JaldeMex.Omega.UI.Panels.Controllers
{
    using NLog;
    using JaldeMex.Omega.Common.Toolkit;
    using JaldeMex.Omega.Configuration;
    using JaldeMex.Omega.Services.Controllers;
    using JaldeMex.Omega.Services.ProjectManagement;
    using JaldeMex.Omega.UI.Panels.Resources;
    using JaldeMex.Omega.Zigbee.ConnectionInfo;
    using Welsaria.Omega.Core.Design;
    using Welsaria.Omega.Core.Library.Products;
    using Welsaria.Omega.Core.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Input;
    using Services.Events;
    using Domain = Welsaria.Omega.Core.Model.Domain;

    /// <summary>
    /// This class implements the controller panel view model
    /// </summary>
    public class ControllerViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Logger for this class.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Installation passed to the constructor; every load, device query and deletion in this
        /// class works on it.
        /// </summary>
        Installation installation;

        /// <summary>
        /// The controller
        /// </summary>
        private Controller controller;

        /// <summary>
        /// Project type
        /// </summary>
        private ProjectTypeEnum projectType;

        /// <summary>
        /// Referecnce on the controller power supply product
        /// </summary>
        private const string ControllerPowerSupplyProductId = "MTN693003";

        /// <summary>
        /// Controller manager 
        /// </summary>
        private IControllerManager controllerManager;

        /// <summary>
        /// Zigbee connection info
        /// </summary>
        private IZigbeeConnectionInfo zigbeeConnectionInfo;

        /// <summary>
        /// Dialog service
        /// </summary>
        private IDialogService dialogService;

        /// <summary>
        /// All ethernet options are available
        /// </summary>
        private bool areAllEthernetOptionsAvailable;

        /// <summary>
        /// All advanced Modbus options are availables
        /// </summary>
        private bool areAdvancedModbusOptionsAvailable;

        /// <summary>
        /// is Half Duplek
        /// </summary>
        private bool isHalfDuplex;

        /// <summary>
        /// is Full Duplex
        /// </summary>
        private bool isFullDuplex;

        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerViewModel"/> class.
        /// </summary>
        /// <param name="installation">The installation.</param>
        /// <param name="projectType">Project type.</param>
        public ControllerViewModel(Installation installation, ProjectTypeEnum projectType)
        {
            // The three services are resolved once here and held for the lifetime of the view
            // model; all later calls go through these fields.
            this.controllerManager = DIHelper.GetRequiredService<IControllerManager>() as IControllerManager;
            this.zigbeeConnectionInfo = DIHelper.GetRequiredService<IZigbeeConnectionInfo>() as IZigbeeConnectionInfo;
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            this.installation = installation;
            this.projectType = projectType;
            try
            {
                // Loads the existing controller, if any. When there is none, Controller stays null
                // and only the add command is enabled.
                this.Controller = this.controllerManager.Load(installation, false);
            }
            catch (ArgumentOutOfRangeException)
            {
                // In case of a project using Homelynk controller only and having previous SE0DI00101
                ControllerViewModel.logger.Error("Controller type error : replacing the unknown type by Homelynk, asking the user to set it again");
                // The error dialog is shown before the second load, which passes true; the logged
                // message says the unknown type is replaced. Any other exception type, or a
                // failure in this second load, propagates out of the constructor.
                this.dialogService.ShowDialog(Resources_Controllers.txtErrorControllerType, true, Resources_Controllers.txtErrorTitle, DialogServiceButtons.Ok, DialogServiceIcon.Error, string.Empty, string.Empty, null, true, null);
                this.Controller = this.controllerManager.Load(installation, true);
            }

            if (this.Controller != null)
            {
                // Subscribing before the first compute means later edits to the model keep the
                // flags and the Zigbee info current. RemoveExistingController detaches these same
                // four handlers.
                this.Controller.ModbusConfiguration.PropertyChanged += this.OnModbusPropertyChanged;
                this.Controller.EthernetConfiguration.PropertyChanged += this.OnEthernetPropertyChanged;
                this.Controller.ApiAccessSettings.PropertyChanged += this.OnApiAccessSettingsPropertyChanged;
                this.Controller.PropertyChanged += this.OnControllerPropertyChanged;
                this.ComputeModbusProperties();
                this.ComputeEthernetProperties();
                this.UpdateZigbeeConnectionInfo();
            }

            this.InitializeCommands();
        }

        /// <summary>
        /// The controller
        /// </summary>
        public Controller Controller
        {
            get
            {
                return this.controller;
            }

            private set
            {
                // Compares by reference, so PropertyChanged is raised only when a different
                // instance (or null) is assigned.
                if (this.controller != value)
                {
                    this.controller = value;
                    this.OnPropertyChanged("Controller");
                }
            }
        }

        /// <summary>
        /// The types available
        /// </summary>
        public static IEnumerable<ControllerReference> Types
        {
            get
            {
                // Each read calls the model's static accessor again; nothing is cached here.
                return Controller.GetAllTypes();
            }
        }

        /// <summary>
        /// The languages
        /// </summary>
        public Dictionary<string, string> Languages
        {
            get
            {
                return Controller.GetAllLanguages();
            }
        }

        /// <summary>
        /// The protocols
        /// </summary>
        public static IEnumerable<EthernetProtocol> Protocols
        {
            get
            {
                return EthernetConfiguration.GetAllProtocols();
            }
        }

        /// <summary>
        /// The bitrates
        /// </summary>
        public static IEnumerable<int> Bitrates
        {
            get
            {
                return ModbusConfiguration.GetAllBitrates();
            }
        }

        /// <summary>
        /// The parities
        /// </summary>
        public static IEnumerable<ModbusParity> Parities
        {
            get
            {
                return ModbusConfiguration.GetAllParities();
            }
        }

        /// <summary>
        /// The zones
        /// </summary>
        public static IEnumerable<NSwagg.DeviceDateTimeTimezone> Zones
        {
            get
            {
                return DateTimeConfiguration.GetAllZones();
            }
        }

        /// <summary>
        /// Gets a value indicating whether all ethernet options are available.
        /// </summary>
        /// <value><c>true</c> if this instance all ethernet options are available; otherwise, <c>false</c>.</value>
        public bool AreAllEthernetOptionsAvailable
        {
            get
            {
                return this.areAllEthernetOptionsAvailable;
            }

            private set
            {
                if (this.areAllEthernetOptionsAvailable != value)
                {
                    this.areAllEthernetOptionsAvailable = value;
                    this.OnPropertyChanged("AreAllEthernetOptionsAvailable");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether all modbus options are available.
        /// </summary>
        /// <value><c>true</c> if this instance all advanced modbus options are available; otherwise, <c>false</c>.</value>
        public bool AreAdvancedModbusOptionsAvailable
        {
            get
            {
                return this.areAdvancedModbusOptionsAvailable;
            }

            private set
            {
                if (this.areAdvancedModbusOptionsAvailable != value)
                {
                    this.areAdvancedModbusOptionsAvailable = value;
                    this.OnPropertyChanged("AreAdvancedModbusOptionsAvailable");
                }
            }
        }

        /// <summary>
        /// Automaticlly sets the enum value based on the radio button clicked
        /// </summary>
        public bool IsHalfDuplex
        {
            get
            {
                return this.isHalfDuplex;
            }

            // Bound to one radio button of a pair. Only the true value writes DuplexMode; false
            // just clears the flag, because the other button's setter writes the new mode.
            set
            {
                if (this.isHalfDuplex != value)
                {
                    this.isHalfDuplex = value;
                    this.OnPropertyChanged("IsHalfDuplex");
                    if (value)
                    {
                        // Needs a loaded Controller. If the model reports the change as
                        // DuplexMode, OnModbusPropertyChanged recomputes both flags, and the
                        // equality guards stop the loop: choosing Full sets DuplexMode=Full, then
                        // IsHalfDuplex becomes false and IsFullDuplex is already true, so nothing
                        // more fires.
                        this.Controller.ModbusConfiguration.DuplexMode = ModbusDuplex.Half;
                    }
                }
            }
        }

        /// <summary>
        /// Automaticlly sets the enum value based on the radio button clicked
        /// </summary>
        public bool IsFullDuplex
        {
            get
            {
                return this.isFullDuplex;
            }

            set
            {
                if (this.isFullDuplex != value)
                {
                    this.isFullDuplex = value;
                    this.OnPropertyChanged("IsFullDuplex");
                    if (value)
                    {
                        this.Controller.ModbusConfiguration.DuplexMode = ModbusDuplex.Full;
                    }
                }
            }
        }

        /// <summary>
        /// Computes the modbus properties.
        /// </summary>
        private void ComputeModbusProperties()
        {
            if (this.Controller != null)
            {
                // Advanced Modbus fields are editable only when auto-configure is off.
                this.AreAdvancedModbusOptionsAvailable = !this.Controller.ModbusConfiguration.AutoConfigure;
                // Both flags come from the one enum value, so at most one is true; if DuplexMode
                // is neither Half nor Full, both are false.
                this.IsHalfDuplex = this.Controller.ModbusConfiguration.DuplexMode == ModbusDuplex.Half;
                this.IsFullDuplex = this.Controller.ModbusConfiguration.DuplexMode == ModbusDuplex.Full;
            }
        }

        /// <summary>
        /// Computes the ethernet properties.
        /// </summary>
        private void ComputeEthernetProperties()
        {
            if (this.Controller != null)
            {
                // Only a Static protocol unlocks every Ethernet option; any other protocol sets
                // the flag to false.
                this.AreAllEthernetOptionsAvailable = this.Controller.EthernetConfiguration.Protocol == EthernetProtocol.Static;
            }
        }

        /// <summary>
        /// Updates the zigbeeconnectioninfo with the latest IP, username or password.
        /// </summary>
        private void UpdateZigbeeConnectionInfo()
        {
            // in any case, the wdd is secured with https so connecting to http for zigbee would fail, so we force it
            this.zigbeeConnectionInfo.Secure = true;
            // The user name is always fixed. The password and host come from the current
            // controller, so this must be called only when a controller exists; every caller here
            // ensures that.
            this.zigbeeConnectionInfo.UserName = "admin";
            this.zigbeeConnectionInfo.UserPassword = this.controller.Password;
            this.zigbeeConnectionInfo.Host = this.controller.ApiAccessSettings.ControllerIpAddress;
        }

        /// <summary>
        /// Called when [modbus property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnModbusPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other Modbus edits do not affect the derived flags, so they are ignored.
            if (e.PropertyName == "AutoConfigure" || e.PropertyName == "DuplexMode")
            {
                this.ComputeModbusProperties();
            }
        }

        /// <summary>
        /// Called when [ethernet property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnEthernetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Protocol")
            {
                this.ComputeEthernetProperties();
            }
        }

        /// <summary>
        /// Called when [apiaccesssettings property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnApiAccessSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Refreshes the Zigbee host, user name and password whenever the API access settings
            // report RemoteAddress.
            if (e.PropertyName == "RemoteAddress")
            {
                this.UpdateZigbeeConnectionInfo();
            }
        }

        /// <summary>
        /// Called when [controller property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps the Zigbee password in step with the controller password.
            if (e.PropertyName == "Password")
            {
                this.UpdateZigbeeConnectionInfo();
            }
        }

        /// <summary>
        /// Adds the new controller.
        /// </summary>
        private void AddNewController()
        {
            // The command's CanExecute normally prevents this. The throw sits outside the try, so
            // it propagates instead of showing the warning dialog.
            if (this.Controller != null)
            {
                throw new InvalidOperationException("Cannot create new controller when one already exists.");
            }

            try
            {
                // The new controller is created from the project type and installation given to
                // the constructor, then saved through the manager.
                this.Controller = new Controller(this.projectType, this.installation);
                this.controllerManager.Save(this.Controller);
                this.controllerManager.Load(this.installation, false);

                // Same subscription and recompute sequence as in the constructor, so a newly added
                // controller behaves like a loaded one.
                this.Controller.ModbusConfiguration.PropertyChanged += this.OnModbusPropertyChanged;
                this.Controller.EthernetConfiguration.PropertyChanged += this.OnEthernetPropertyChanged;
                this.Controller.ApiAccessSettings.PropertyChanged += this.OnApiAccessSettingsPropertyChanged;
                this.Controller.PropertyChanged += this.OnControllerPropertyChanged;
                this.ComputeModbusProperties();
                this.ComputeEthernetProperties();
                this.UpdateZigbeeConnectionInfo();

                // Tells listeners that the device count has changed now that a controller was
                // added.
                EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
            }
            catch (InvalidOperationException invalidOperationException)
            {
                // Any InvalidOperationException raised while creating, saving or wiring the
                // controller is shown to the user as a warning, with its message appended, instead
                // of propagating.
                this.dialogService.ShowDialog(Resources_Controllers.txtUnableToAddController + "\n\n" + invalidOperationException.Message, true, Resources_Controllers.txtErrorTitle, DialogServiceButtons.Ok, DialogServiceIcon.Warning, string.Empty, string.Empty, null, true, null);
            }
        }

        /// <summary>
        /// Removes the existing controller.
        /// </summary>
        private void RemoveExistingController()
        {
            if (this.Controller == null)
            {
                throw new InvalidOperationException("There is no existing controller to remove.");
            }

            // Zigbee devices block removal entirely: the user is told to delete them first and
            // nothing has been changed yet.
            if (this.installation.GetBusDevices(BusType.Zigbee).Any())
            {
                this.dialogService.ShowDialog(Resources_Controllers.txtZigBeeDevicesToDelete, true, Resources_Controllers.txtDeleteControllerModalTitle, DialogServiceButtons.Ok, DialogServiceIcon.Warning, string.Empty, string.Empty, null, true, null);
                return;
            }

            var schedulers = this.installation.GetBusDevices(BusType.Scheduler);
            if (schedulers.Count > 0)
            {
                var choice = this.dialogService.ShowDialog(Resources_Controllers.txtSchedulersToDelete, true, Resources_Controllers.txtDeleteControllerModalTitle, DialogServiceButtons.YesNo, DialogServiceIcon.Warning, string.Empty, string.Empty, null, true, null);
                // Answering No returns before anything is deleted; only Yes continues.
                if (choice == UserInputResult.No)
                {
                    return;
                }

                foreach (var device in schedulers)
                {
                    // ToList snapshots the links, so deleting links inside the loop does not
                    // disturb the enumeration.
                    device.GetLinks().ToList().ForEach(l =>
                    {
                        var members = l.GetMembers(FunctionType.ManualOnOff);
                        // A ManualOnOff link with exactly two members (for example the scheduler
                        // and one switched device) would be meaningless without the scheduler, so
                        // the whole link is deleted. Otherwise only the members whose function
                        // belongs to this scheduler are removed.
                        if (members.Count == 2)
                        {
                            l.Delete();
                        }
                        else
                        {
                            foreach (var member in members)
                            {
                                if (member.Function.DeviceId == device.Id)
                                {
                                    member.Delete();
                                }
                            }
                        }
                    });
                    // The scheduler itself is deleted only after its links have been cleaned up.
                    device.Delete();
                }
            }

            this.RemovePowerSupply();

            // remove modules (e.g. hybrid)
            this.Controller.RemoveHybridModule(this.installation);

            // Handlers are detached while Controller still refers to the old instance; after the
            // next steps that reference is gone, and the old model would otherwise keep calling
            // into this view model.
            this.Controller.ModbusConfiguration.PropertyChanged -= this.OnModbusPropertyChanged;
            this.Controller.EthernetConfiguration.PropertyChanged -= this.OnEthernetPropertyChanged;
            this.Controller.PropertyChanged -= this.OnControllerPropertyChanged;
            this.Controller.ApiAccessSettings.PropertyChanged -= this.OnApiAccessSettingsPropertyChanged;

            // Called on the instance before Controller is set to null, which raises
            // PropertyChanged and flips the commands' CanExecute results.
            this.Controller.RemoveCoreController();
            this.Controller = null;
            this.controllerManager.ConfiguredController = null;

            this.controllerManager.Save(this.Controller);

            // Tells listeners that the device count has changed after the removal.
            EventAggregator.Instance.Publish(new UpdateBomDevicesCountEventMessage());
        }

        /// <summary>
        /// Gets the command executed when the add controller button is clicked.
        /// </summary>
        public ICommand AddControllerCommand { get; private set; }

        /// <summary>
        /// Gets the command executed when the remove controller button is clicked.
        /// </summary>
        public ICommand RemoveControllerCommand { get; private set; }

        /// <summary>
        /// Gets the command executed when the delete user button is clicked.
        /// </summary>
        public ICommand DeleteEndUserAccount
        {
            get
            {
                // Created on first read and cached in deleteEndUserAccount, so bindings always get
                // the same command instance.
                return this.deleteEndUserAccount ?? (this.deleteEndUserAccount = new DelegateCommand<UserAccount>(this.DeleteEndUserAccountExecute));
            }
        }

        /// <summary>
        /// are Modbus options Available?
        /// </summary>
        public bool AreModbusOptionsAvailable
        {
            // Asks the manager on every read. This class raises no change notification for it, so
            // a binding sees a new value only when it reads again.
            get { return this.controllerManager.AreModbusDevicesPresent(installation); }
        }

        /// <summary>
        /// are Cyteza options Available?
        /// </summary>
        public bool AreCytezaOptionsAvailable
        {
            get { return this.controllerManager.AreCytezaDevicesPresent(installation); }
        }

        /// <summary>
        /// Executed when the Add button User button is clicked.
        /// </summary>
        public ICommand AddUserAccountCommand
        {
            get;
            private set;
        }

        private DelegateCommand<UserAccount> deleteEndUserAccount;

        /// <summary>
        /// Executed when Add End User Button is Clicked
        /// </summary>
        private void AddUserAccount()
        {
            // specific behavior in order to register binding between textbox and new userAccount in ObservableCollection
            var userAccount = new UserAccount(string.Empty, string.Empty);
            // Adds a blank account so the list shows an empty row to fill in. Nothing is saved
            // here, unlike the delete path below.
            this.Controller.AddUserAccount(userAccount);
        }

        /// <summary>
        /// Executed when Delete End User Button is clicked
        /// </summary>
        /// <param name="obj">Use selected</param>
        private void DeleteEndUserAccountExecute(UserAccount obj)
        {
            // Removes the selected account from the controller's collection, then saves the
            // controller so the deletion is persisted at once.
            this.Controller.UserAccounts.Remove(obj);
            this.controllerManager.Save(this.controller);
        }

        /// <summary>
        /// Initializes the commands.
        /// </summary>
        private void InitializeCommands()
        {
            // Add is enabled only while no controller exists; Remove and Add User only while one
            // does. These match the guards that throw inside the two controller methods.
            this.AddControllerCommand = new DelegateCommand(this.AddNewController, () =>
            {
                return this.Controller == null;
            });
            this.RemoveControllerCommand = new DelegateCommand(this.RemoveExistingController, () =>
            {
                return this.Controller != null;
            });
            this.AddUserAccountCommand = new DelegateCommand(this.AddUserAccount, () =>
            {
                return this.Controller != null;
            });
        }

        private void RemovePowerSupply()
        {
            // Takes the first Link-bus device with the power supply product id; other devices with
            // that id are left alone.
            var powerSupply = installation.GetBusDevices(BusType.Link).FirstOrDefault(p => p.CatalogProduct.ProductId == ControllerPowerSupplyProductId);
            // The installation needs at least one building: First throws if there is none, and
            // this runs before the check for a missing power supply.
            var building = installation.GetBuildings().First();

            if (powerSupply == null)
            {
                return;
            }

            // Deletes the power supply through the domain designer, in the context of the first
            // building.
            DomainDesigner.DeleteDevice(building, powerSupply, true);
        }
    }
}
