using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Localization;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Ip.RawData;
using lanleLor.Ip.ViewModels.DevicesList.Commands;
using lanleLor.Ip.ViewModels.FirmwareUpdate;
using lanleLor.Ip.ViewModels.Unicast;
using lanleLor.Utils.Firewall;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Ip.ViewModels
{
    /// <summary>
    /// The IP screen of the tool: searches the network for IP devices, lists them (filtered by device
    /// type), shows the configuration tabs of the selected device, and starts the actions on the
    /// selected devices: blink, reset, batch firmware update and creating a unicast group. It also
    /// shows the unicast groups of the discovered routers.
    /// </summary>
    public class IpDiscoveryViewModel : ViewModelBase, IConnectionTypeViewModel, ISupportedDevicesContainer, IIPDevicesListRefresher
    {
        private readonly IDiscoveryService _discoveryService;
        private readonly IpDeviceViewModelFactory _deviceViewModelFactory;
        private readonly ConfigurationViewModelBuilder _configurationViewModelBuilder;
        private readonly IRawDataFactory _rawDataFactory;
        private readonly IMessageBoxService _messageBoxService;
        private readonly IDispatcherService _dispatcherService;
        private readonly IEventAggregator _eventAggregator;
        private readonly IUnicastGroupManager _unicastGroupManager;
        private readonly IBatchFirmwareUpdater _batchFirmwareUpdater;
        private readonly IFirmwareProvider _firmwareProvider;
        private readonly IFirewallChecker _firewallChecker;
        private readonly IFirmwareUpdateNotificationReceiverHttpHostFactory _notificationReceiverHttpHostFactory;
        private readonly IBranding _branding;
        private readonly IPathUtils _pathUtils;
        private readonly IFilter _filter;
        private readonly IDeviceTypeRenderer _deviceTypeRenderer;
        private IpDeviceViewModel _selectedDevice;
        private IpDiscoveryDisplayMode _displayMode;
        private bool _isSearching;

        public IpDiscoveryViewModel(IDiscoveryService discoveryService, IpDeviceViewModelFactory deviceViewModelFactory,
            ConfigurationViewModelBuilder configurationViewModelBuilder, IRawDataFactory rawDataFactory, IMessageBoxService messageBoxService,
            IDispatcherService dispatcherService, IEventAggregator eventAggregator, IUnicastGroupManager unicastGroupManager,
            IBatchFirmwareUpdater batchFirmwareUpdater, IFirmwareProvider firmwareProvider, IFirewallChecker firewallChecker,
            IFirmwareUpdateNotificationReceiverHttpHostFactory notificationReceiverHttpHostFactory, IBranding branding, IPathUtils pathUtils,
            IFilter filter, IDeviceTypeRenderer deviceTypeRenderer, UnicastGroupViewModelsCollection unicastGroups)
        {
            _discoveryService = discoveryService;
            _deviceViewModelFactory = deviceViewModelFactory;
            _configurationViewModelBuilder = configurationViewModelBuilder;
            _rawDataFactory = rawDataFactory;
            _messageBoxService = messageBoxService;
            _dispatcherService = dispatcherService;
            _eventAggregator = eventAggregator;
            _unicastGroupManager = unicastGroupManager;
            _batchFirmwareUpdater = batchFirmwareUpdater;
            _firmwareProvider = firmwareProvider;
            _firewallChecker = firewallChecker;
            _notificationReceiverHttpHostFactory = notificationReceiverHttpHostFactory;
            _branding = branding;
            _pathUtils = pathUtils;
            _filter = filter;
            _deviceTypeRenderer = deviceTypeRenderer;
            UnicastGroups = unicastGroups;
            _deviceViewModelFactory.IpDiscoveryViewModel = this;
            IsEnabled = true;

            ViewMode = new IpViewModeViewModel();
            TabHeader = new IpDevicesTabHeaderViewModel(ViewMode, deviceTypeRenderer, filter);
            TabHeader.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(TabHeaderViewModelBase.SelectedIndex))
                    SelectDeviceType(TabHeader.SelectedIndex);
            };
            _discoveryService.OnDeviceDiscovered += DiscoveryServiceOnDeviceDiscovered;

            SearchCommand = new DelegateBasedCommand(async () => await Search());
            ToggleDisplayModeCommand = new DelegateBasedCommand(() => DisplayMode = DisplayMode.Toggle());
            BlinkLedCommand = new DelegateBasedCommand(() => RunOnSelectedDevice(d => d.IpDevice.CanBlinkLed, d => d.BlinkLedOnDevice()));
            ResetCommand = new DelegateBasedCommand(() => RunOnSelectedDevice(d => d.IpDevice.CanReset, d => d.ResetDevice()));
            OpenWebSiteCommand = new DelegateBasedCommand(() => RunOnSelectedDevice(d => d.IpDevice.HasWebsite, d => d.IpDevice.OpenWebSite()));
            UpdateFirmwareCommand = new DelegateBasedCommand(StartFirmwareUpdate);
            CreateUnicastGroupCommand = new DelegateBasedCommand(CreateUnicastGroup);
            UpdateCommandsAvailability();
        }

        public ObservableCollection<IpDeviceViewModel> Devices { get; } = new ObservableCollection<IpDeviceViewModel>();

        public ConfigurationViewModel Configuration { get; } = new ConfigurationViewModel();

        public UnicastGroupViewModelsCollection UnicastGroups { get; }

        public IpViewModeViewModel ViewMode { get; }

        public new IpDevicesTabHeaderViewModel TabHeader { get; }

        public ICommand SearchCommand { get; }
        public ICommand ToggleDisplayModeCommand { get; }
        public DelegateBasedCommand BlinkLedCommand { get; }
        public DelegateBasedCommand ResetCommand { get; }
        public DelegateBasedCommand OpenWebSiteCommand { get; }
        public DelegateBasedCommand UpdateFirmwareCommand { get; }
        public DelegateBasedCommand CreateUnicastGroupCommand { get; }

        public IpDiscoveryDisplayMode DisplayMode
        {
            get => _displayMode;
            set { _displayMode = value; OnPropertyChanged(); }
        }

        public bool IsSearching
        {
            get => _isSearching;
            private set { _isSearching = value; OnPropertyChanged(); }
        }

        public IpDeviceViewModel SelectedDevice
        {
            get => _selectedDevice;
            set
            {
                _selectedDevice = value;
                Configuration.SetConfigurationItems(value == null
                    ? Enumerable.Empty<ConfigurationItemViewModelBase>()
                    : _configurationViewModelBuilder.GetConfigurationItems(value, _rawDataFactory, _messageBoxService).ToList());
                OnPropertyChanged();
            }
        }

        public IEnumerable<IIPDevice> SelectedDevices => Devices.Where(d => d.IsSelected).Select(d => d.IpDevice).ToList();

        #region IConnectionTypeViewModel

        public void Initialize(IExtensionsManager extensionsManager)
        {
            _firmwareProvider.Reload();
        }

        public ViewModelBase DescriptionViewModel => this;

        #endregion

        /// <summary>One product range per supported IP device type, named as the branding shows it.</summary>
        public IEnumerable<SupportedDevices> GetSupportedDevices()
        {
            var supportedDevices = new SupportedDevices { Name = LocalizableStrings.Instance.GetString("IpDevices") };
            foreach (var deviceType in _filter.SupportedDeviceTypes)
            {
                var name = _deviceTypeRenderer.RenderDeviceType(deviceType);
                supportedDevices.AddProductRange(new ProductRange(name) { Products = new List<ProductLine> { new ProductLine(name) } });
            }
            supportedDevices.OrderByName();
            return new[] { supportedDevices };
        }

        /// <summary>Clears the list and searches the network again; found devices are added as they answer.</summary>
        public async Task Search()
        {
            IsSearching = true;
            SelectedDevice = null;
            Devices.Clear();
            _unicastGroupManager.ResetDevicesCatalogue();
            try
            {
                await _discoveryService.Search();
            }
            finally
            {
                IsSearching = false;
                UpdateCommandsAvailability();
            }
        }

        internal void DeviceSelectionChanged(IIPDevice ipDevice)
        {
            UpdateCommandsAvailability();
        }

        internal void NotifyThatDeviceSelectionHasChanged(IpDeviceViewModel deviceViewModel)
        {
            if (deviceViewModel.IsSelected)
                SelectedDevice = deviceViewModel;
            else if (SelectedDevice == deviceViewModel)
                SelectedDevice = Devices.FirstOrDefault(d => d.IsSelected);
        }

        private void DiscoveryServiceOnDeviceDiscovered(object sender, IIPDevice device)
        {
            _dispatcherService.Invoke(() =>
            {
                if (!_filter.CheckIfDeviceShouldBeDisplayed(device) || Devices.Any(d => d.IpDevice.Equals(device)))
                    return;
                Devices.Add(_deviceViewModelFactory.Create(device, _dispatcherService));
            });
        }

        private void SelectDeviceType(int headerIndex)
        {
            var names = TabHeader.Items;
            var all = names.Count > 1;
            _filter.SelectedDeviceType = all && headerIndex == 0
                ? (DeviceType?)null
                : _filter.SupportedDeviceTypes.FirstOrDefault(d => TabHeader.GetDeviceTypeNameWithoutPreffix(_deviceTypeRenderer.RenderDeviceType(d)) == names.ElementAtOrDefault(headerIndex));
            foreach (var hidden in Devices.Where(d => !_filter.CheckIfDeviceShouldBeDisplayed(d.IpDevice)).ToList())
                Devices.Remove(hidden);
        }

        private void RunOnSelectedDevice(Func<IpDeviceViewModel, bool> canRun, Action<IpDeviceViewModel> action)
        {
            var device = SelectedDevice;
            if (device != null && canRun(device))
                Task.Run(() => action(device));
        }

        private void StartFirmwareUpdate()
        {
            var devices = SelectedDevices.OfType<IUpdateableDevice>().ToList();
            if (!devices.Any())
                return;
            var batchUpdate = new BatchFirmwareUpdateViewModel(_batchFirmwareUpdater, devices, _firmwareProvider, _eventAggregator, this,
                _firewallChecker, _notificationReceiverHttpHostFactory, _branding, _pathUtils, _filter, _discoveryService);
            _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(batchUpdate);
        }

        private void CreateUnicastGroup()
        {
            var devices = Devices.Select(d => d.IpDevice).OfType<IUnicastDevice>().Where(d => d.IsSelected).ToList();
            if (devices.Count < 2)
                return;
            _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(new SelectUnicastGroupNameViewModel(_eventAggregator, devices, _unicastGroupManager));
        }

        private void UpdateCommandsAvailability()
        {
            var selected = SelectedDevices.ToList();
            UpdateFirmwareCommand.CanExecuteFlag = selected.Any() && selected.All(d => d is IUpdateableDevice && d.CanUpdateFirmware);
            CreateUnicastGroupCommand.CanExecuteFlag = selected.Count > 1 && selected.All(d => d is IUnicastDevice);
            BlinkLedCommand.CanExecuteFlag = ResetCommand.CanExecuteFlag = OpenWebSiteCommand.CanExecuteFlag = selected.Count == 1;
        }
    }
}
