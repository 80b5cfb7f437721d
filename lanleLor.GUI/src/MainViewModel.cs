using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using lanleLor.Base;
using lanleLor.Base.EventHandlers;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using lanleLor.Communication.Interfaces;
using lanleLor.SBus;
using lanleLor.SBus.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.GUI
{
    /// <summary>
    /// The main window: the connection bar (interface, device address, connect/disconnect or
    /// simulation, read/write mode), the menu, the feature tabs and the panel of the connected
    /// device's extension; a dialog or progress view published as busy indicator is shown over it.
    /// </summary>
    public class MainViewModel : ViewModelBase, ICanCancelController
    {
        private readonly IExtensionsManager _extensionsManager;
        private readonly ConnectionController _connectionController;
        private readonly IRegisteredSimulatedDevices _registeredSimulatedDevices;
        private readonly IConnectionsManagerService _connectionsManagerService;
        private readonly Func<SBusType, SBusViewModel> _sBusViewModelFactory;
        private string _address;
        private string _message;
        private IExtension _connectedExtension;
        private IConnectionInterface _selectedConnectionInterface;
        private NotifyPropertyChanged _busyIndicatorViewModel;

        public MainViewModel(IExtensionsManager extensionsManager, ConnectionController connectionController,
            IRegisteredSimulatedDevices registeredSimulatedDevices, IConnectionsManagerService connectionsManagerService,
            UIPresenter presenter, MenuItemsManager menuItemsManager, IUpdateManager updateManager,
            Func<SBusType, SBusViewModel> sBusViewModelFactory, IEnumerable<IConnectionTypeViewModel> connectionTypes,
            IEnumerable<IUpdatesTab> updatesTabs, IEventAggregator eventAggregator)
        {
            _extensionsManager = extensionsManager;
            _connectionController = connectionController;
            _registeredSimulatedDevices = registeredSimulatedDevices;
            _connectionsManagerService = connectionsManagerService;
            _sBusViewModelFactory = sBusViewModelFactory;
            Presenter = presenter;
            MenuItems = menuItemsManager.MenuItems;
            UpdateManager = updateManager;
            ConnectionTypes = connectionTypes.ToList();
            UpdatesTabs = updatesTabs.ToList();
            _connectionController.ConnectionClosed += OnConnectionClosed;
            _connectionController.WriteModeEnabled += (sender, enabled) =>
            {
                OnPropertyChanged(nameof(WriteModeEnabled));
                eventAggregator.GetEvent<SwitchToReadWriteEvent>().Publish(!enabled);
            };
            eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Subscribe(ShowBusyIndicator);

            RefreshInterfacesCommand = new DelegateBasedCommand(async () => await RefreshInterfacesAsync());
            ConnectCommand = new DelegateBasedCommand(() => Connect(null));
            SimulateCommand = new DelegateBasedCommand(() => Connect(ConnectionController.SimulationConnectionName));
            DisconnectCommand = new DelegateBasedCommand(() => _connectionController.CloseConnection());
            ShowSBusCommand = new DelegateBasedCommand(() => Presenter.ActivePanelViewModel = _sBusViewModelFactory(SBusType.SBus1));
            ShowSBus3Command = new DelegateBasedCommand(() => Presenter.ActivePanelViewModel = _sBusViewModelFactory(SBusType.SBus3));
            BackCommand = new DelegateBasedCommand(() => Presenter.Back(null));
            CancelBusyIndicatorCommand = new DelegateBasedCommand(() => (BusyIndicatorViewModel as ICancellableViewModel)?.Cancel());
        }

        public UIPresenter Presenter { get; }
        public ObservableCollection<MenuViewModel> MenuItems { get; }
        public IUpdateManager UpdateManager { get; }
        public IList<IConnectionTypeViewModel> ConnectionTypes { get; }
        public IList<IUpdatesTab> UpdatesTabs { get; }
        public ObservableCollection<IConnectionInterface> ConnectionInterfaces { get; } = new ObservableCollection<IConnectionInterface>();
        public ObservableCollection<string> SimulatedDevices { get; } = new ObservableCollection<string>();

        public ICommand RefreshInterfacesCommand { get; }
        public ICommand ConnectCommand { get; }
        public ICommand SimulateCommand { get; }
        public ICommand DisconnectCommand { get; }
        public ICommand ShowSBusCommand { get; }
        public ICommand ShowSBus3Command { get; }
        public ICommand BackCommand { get; }
        public ICommand CancelBusyIndicatorCommand { get; }

        public IConnectionInterface SelectedConnectionInterface
        {
            get => _selectedConnectionInterface;
            set { _selectedConnectionInterface = value; OnPropertyChanged(); }
        }

        public string Address
        {
            get => _address;
            set { _address = value; OnPropertyChanged(); }
        }

        public string Message
        {
            get => _message;
            private set { _message = value; OnPropertyChanged(); }
        }

        public IExtension ConnectedExtension
        {
            get => _connectedExtension;
            private set { _connectedExtension = value; OnPropertyChanged(); OnPropertyChanged(nameof(ChannelsList)); }
        }

        public ChannelsListViewModel ChannelsList => _connectedExtension?.ChannelsListViewModel;

        /// <summary>Read/write (configuration) mode; off, the extensions only show the device's values.</summary>
        public bool WriteModeEnabled
        {
            get => _connectionController.ConnectionMode == ConnectionMode.ReadWrite;
            set => _connectionController.ReadOnlyMode(!value);
        }

        /// <summary>The dialog or progress view shown over the screen; null when none is.</summary>
        public NotifyPropertyChanged BusyIndicatorViewModel
        {
            get => _busyIndicatorViewModel;
            private set { _busyIndicatorViewModel = value; OnPropertyChanged(); UpdateCancelButtonState(); }
        }

        public bool CanCancelBusyIndicator => (BusyIndicatorViewModel as ICancellableViewModel)?.CanCancel() == true;

        public void UpdateCancelButtonState()
        {
            OnPropertyChanged(nameof(CanCancelBusyIndicator));
        }

        private void ShowBusyIndicator(NotifyPropertyChanged viewModel)
        {
            if (viewModel is ICancellableViewModel cancellable)
                cancellable.CanCancelController = this;
            BusyIndicatorViewModel = viewModel;
        }

        /// <summary>
        /// Loads the extensions (branding filter, scopes, OnCreate); once all are created their
        /// simulated devices are offered.
        /// </summary>
        public void Start()
        {
            foreach (var connectionType in ConnectionTypes)
                connectionType.Initialize(_extensionsManager);
            _extensionsManager.LoadExtensions();
            // true when the extensions were all created before the call: then nothing notifies later
            if (_extensionsManager.CheckIfAllExtensionsAreLoaded(OnExtensionsLoaded))
                OnExtensionsLoaded();
        }

        private void OnExtensionsLoaded()
        {
            _registeredSimulatedDevices.RegisterSimulatedDevices(_extensionsManager.LoadedExtensions);
            SimulatedDevices.Clear();
            foreach (var device in _registeredSimulatedDevices.AvailableDevices)
                SimulatedDevices.Add(device.Address);
        }

        public async Task RefreshInterfacesAsync()
        {
            var found = (await _connectionsManagerService.GetAvailableUsbDevicesAsync())
                .Concat(await _connectionsManagerService.GetAvailableIpDevicesAsync()).ToList();
            ConnectionInterfaces.Clear();
            foreach (var connectionInterface in found)
                ConnectionInterfaces.Add(connectionInterface);
            SelectedConnectionInterface = SelectedConnectionInterface ?? ConnectionInterfaces.FirstOrDefault();
        }

        /// <summary>
        /// Connects to the device at Address, picks the extension for its device type, runs the
        /// extension's first reads and shows its view model. Returns false with a Message when no
        /// connection or no extension for the device.
        /// </summary>
        public bool Connect(string connectionName)
        {
            _connectionController.SelectedConnectionInterface = SelectedConnectionInterface;
            var result = _connectionController.OpenConnection(Address, connectionName ?? SelectedConnectionInterface?.Name ?? string.Empty);
            if (!result.IsConnected)
            {
                Message = result.ErrorMessage;
                return false;
            }

            var communicationController = _connectionController.CommunicationController;
            var deviceType = _connectionController.DeviceType;
            var extension = _extensionsManager.LoadedExtensions.FirstOrDefault(e => e.DeviceInfo.DeviceType == deviceType && e.CheckIfConnectedDeviceIsHandledByThisExtension(communicationController));
            if (extension != null)
                _extensionsManager.SetMatchingExtension(extension);
            else
                extension = _extensionsManager.SetMatchingExtension(deviceType);
            if (extension == null)
            {
                Message = $"No extension handles the device type 0x{deviceType:X4}.";
                _connectionController.CloseConnection();
                return false;
            }

            if (!extension.CheckApplicationVersion(_connectionController.ApplicationVersion, out var versionMessage))
            {
                Message = versionMessage;
                _connectionController.CloseConnection();
                return false;
            }

            extension.Initialize(new lanleLorContext(), _connectionController.ApplicationVersion);
            if (_connectionController.InitializeExtension(extension) == ExtensionInitializationResult.Failed)
                Message = $"Not all values of {extension.DeviceInfo.DeviceName} could be read.";
            extension.Load();
            // the new extension's screens start read-only: they hear the mode the tool is in
            _connectionController.ReadOnlyMode(!WriteModeEnabled);
            ConnectedExtension = extension;
            Presenter.ActivePanelViewModel = extension.ViewModel;
            return true;
        }

        private void OnConnectionClosed(object sender, ConnectionClosedEventArgs e)
        {
            var extension = ConnectedExtension;
            if (extension == null)
                return;
            if (Presenter.ActivePanelViewModel == extension.ViewModel)
                Presenter.Back(null);
            extension.OnDisconnect();
            _extensionsManager.UnloadCurrentlyLoadedExtension();
            ConnectedExtension = null;
        }
    }
}
