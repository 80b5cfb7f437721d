/*
 * Keeps an observable list of device view models in step with a gateway and drives the device list
 * screen. A full snapshot comes from the HTTP client on connect or reload, and WebSocket events
 * patch individual entries in between: new announcements, attribute and status messages, and
 * firmware progress. A one-permit semaphore serializes every read and write of the list, so a
 * reload and a live event never change it at the same time. Load must be called to start receiving
 * events, and Unload or Dispose to stop them. Commands let the user configure, remove or read
 * parameters of a selected device, each gated on the device's kind and state.
 */
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.UI.Dialogs;
using JaldeMex.Omega.Zigbee.UI.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;
using JaldeMex.Omega.Zigbee.UI.Devices.Views;
using JaldeMex.Omega.Zigbee.UI.Devices.Views.Sensors;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using NLog;
using System.Timers;
using NotifyPropertyChangedBase = JaldeMex.Omega.Common.Toolkit.NotifyPropertyChangedBase;
using JaldeMex.BrandIdentity.Common.Commands;
using JaldeMex.Omega.Configuration;
namespace JaldeMex.Omega.Zigbee.UI.Controls
{
    /// <summary>
    /// Must be disposed so the WebSocket handlers are detached; otherwise the finalizer logs a
    /// warning.
    /// </summary>
    public class ZigbeeDevicesControlViewModel : NotifyPropertyChangedBase, IDisposable
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IZigbeeHttpClient _httpClient;
        private readonly IZigbeeWebSocketsClient _webSocketsClient;
        private ObservableCollection<CommonDeviceViewModel> _devices;
        /// <summary>
        /// Single permit shared by GetData and every WebSocket handler, so a lookup never runs
        /// while a reload is adding, removing or replacing entries.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreDevices = new SemaphoreSlim(1, 1);
        private CommonDeviceViewModel _selectedDevice;
        private bool _showDeviceData;
        /// <summary>
        /// Polls every 500 ms only to re-announce NetworkCanBeOpenedOrClosed, which has no change
        /// notification of its own.
        /// </summary>
        private readonly System.Timers.Timer _timer;
        private ListCollectionView _devicesCollectionView;
        /// <summary>
        /// Resolved from the DI helper when the instance is built, so the service must be
        /// registered before any view model is created.
        /// </summary>
        private readonly IDialogService _dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
        private bool _isDisposed;

        public ICommand ReloadCommand { get; }
        public ICommand ConfigureCommand { get; }
        public ICommand RemoveCommand { get; }
        public ICommand ParametersCommand { get; }

        public ObservableCollection<CommonDeviceViewModel> Devices
        {
            get => _devices;

            set
            {
                if (_devices != value)
                {
                    _devices = value;
                    OnPropertyChanged(nameof(Devices));
                }
            }
        }

        public ListCollectionView DevicesCollectionView
        {
            get => _devicesCollectionView;

            set
            {
                if (_devicesCollectionView != value)
                {
                    _devicesCollectionView = value;
                    OnPropertyChanged(nameof(DevicesCollectionView));
                }
            }
        }

        public CommonDeviceViewModel SelectedDevice
        {
            get => _selectedDevice;

            set
            {
                if (_selectedDevice != value)
                {
                    _selectedDevice = value;
                    OnPropertyChanged(nameof(SelectedDevice));
                }
            }
        }

        /// <summary>
        /// Setting this also raises RowDetailsVisibilityMode, because that property is computed
        /// from this flag and has no setter to notify on its own.
        /// </summary>
        public bool ShowDeviceData
        {
            get => _showDeviceData;

            set
            {
                if (_showDeviceData != value)
                {
                    _showDeviceData = value;
                    OnPropertyChanged(nameof(ShowDeviceData));
                    OnPropertyChanged(nameof(RowDetailsVisibilityMode));
                }
            }
        }

        /// <summary>
        /// Maps the flag to the grid's row-details mode: true gives Visible, false gives Collapsed.
        /// </summary>
        public DataGridRowDetailsVisibilityMode RowDetailsVisibilityMode
        {
            get
            {
                return !_showDeviceData ?
                    DataGridRowDetailsVisibilityMode.Collapsed :
                    DataGridRowDetailsVisibilityMode.Visible;
            }
        }

        /// <summary>
        /// False while any device reports a pending firmware upgrade; for example, with three
        /// devices and one at 40 % progress the result is false. Bindings pick up changes only
        /// through the timer tick.
        /// </summary>
        public bool NetworkCanBeOpenedOrClosed => !Devices.Any(d => d.FirmwareUpgradePending);

        public ZigbeeDevicesControlViewModel(IZigbeeHttpClient httpClient, IZigbeeWebSocketsClient webSocketsClient)
        {
            _httpClient = httpClient;
            _webSocketsClient = webSocketsClient;

            // The async lambdas are awaited inside the handler, so exceptions are caught by each
            // Execute method and shown through HandleException rather than escaping.
            ReloadCommand = new CommandHandler(
                async o => await ReloadCommandExecute(), o => ReloadCommandCanExecute());

            ParametersCommand = new CommandHandler(
                async o => await ParametersCommandExecute(o), o => ParametersCommandCanExecute(o));

            // Configure opens a dialog synchronously, so it uses the plain relay command instead
            // of the async handler.
            ConfigureCommand = new RelayCommand(
                o => ConfigureCommandExecute(o), o => ConfigureCommandCanExecute(o));

            RemoveCommand = new CommandHandler(
                async o => await RemoveCommandExecute(o), o => RemoveCommandCanExecute(o));

            Devices = new ObservableCollection<CommonDeviceViewModel>();
            // Grouping is added to the default view of Devices, so any control bound directly to
            // Devices shows the devices grouped by their Location property.
            var viewSource = System.Windows.Data
                .CollectionViewSource.GetDefaultView(this.Devices) as CollectionView;

            var groupDescription = new PropertyGroupDescription("Location");
            viewSource.GroupDescriptions.Add(groupDescription);

            // Row details start visible; the backing field is set directly because nothing is
            // bound yet.
            _showDeviceData = true;
           
            // AutoReset keeps the tick repeating; Elapsed fires on a thread-pool thread, not on
            // the UI dispatcher.
            _timer = new System.Timers.Timer();
            _timer.Interval = 500;
            _timer.Elapsed += Timer_Elapsed;
            _timer.AutoReset = true;
            _timer.Start();
           
        }

        /// <summary>
        /// Reached only when Dispose was never called; it logs the leak and marks the instance
        /// disposed without touching the WebSocket client, since other managed objects may already
        /// be finalized.
        /// </summary>
        ~ZigbeeDevicesControlViewModel()
        {
            if (!_isDisposed)
            {
                _logger.Warn($"There is a disposable object which hasn't been disposed before the finalizer call: {GetType().Name}");
            }
            Dispose(false);
        }

        /// <summary>
        /// Subscribes the five WebSocket handlers. C# events do not deduplicate, so each Load must
        /// be paired with exactly one Unload, or every message is handled twice.
        /// </summary>
        public void Load()
        {
            _logger.Trace($"ZigbeeDevicesControlViewModel.Load()");

            // A null client is tolerated: the screen then only changes on manual reload, and the
            // reload itself still uses the HTTP client.
            if (_webSocketsClient != null)
            {
                _webSocketsClient.ReloadRequested += WebSocketsClient_ReloadRequested;
                _webSocketsClient.DeviceAnnounced += WebSocketsClient_DeviceAdding;
                _webSocketsClient.MessageReceived += WebSocketsClient_MessageReceived;
                _webSocketsClient.FirmwareUpgrade += WebSocketsClient_FirmwareUpgrade;
                _webSocketsClient.Connected += WebSocketsClient_Connected;
            }

            _logger.Trace($"ZigbeeDevicesControlViewModel.Load() done");
        } 

        /// <summary>
        /// Removes exactly the handlers added by Load; calling it without a prior Load is harmless
        /// because removing an absent handler does nothing.
        /// </summary>
        public void Unload()
        {
            _logger.Trace($"ZigbeeDevicesControlViewModel.Unload()");

            if (_webSocketsClient != null)
            {
                _webSocketsClient.ReloadRequested -= WebSocketsClient_ReloadRequested;
                _webSocketsClient.DeviceAnnounced -= WebSocketsClient_DeviceAdding;
                _webSocketsClient.MessageReceived -= WebSocketsClient_MessageReceived;
                _webSocketsClient.FirmwareUpgrade -= WebSocketsClient_FirmwareUpgrade;
                _webSocketsClient.Connected -= WebSocketsClient_Connected;
            }

            _logger.Trace($"ZigbeeDevicesControlViewModel.Unload() done");
        }

        /// <summary>
        /// Reconciles the local list with the backend snapshot in three passes, matching entries by
        /// IEEE address. For example, with A and B local and B and C on the backend, A is removed,
        /// B is updated in place and C is appended.
        /// </summary>
        private async Task GetData()
        {
            try
            {
                // Waiting asynchronously lets the UI thread stay responsive while a WebSocket
                // handler briefly holds the permit.
                await _semaphoreDevices.WaitAsync();

                _logger.Info("### GetData+");

                using var source = new CancellationTokenSource();
                // After 10 seconds the request is cancelled; the resulting
                // OperationCanceledException reaches the caller and is shown as a network error by
                // HandleException.
                source.CancelAfter(10000);
                var token = source.Token;

                var result = await _httpClient.GetDevicesAsync(token);

                // Remove devices that have been removed in backend
                foreach (var device in Devices.ToArray())
                {
                    // Iterating over a copy allows Devices to be changed inside the loop without
                    // invalidating the enumerator.
                    if (!result.Devices.Any(d => d.IeeeAddress == device.IeeeAddress))
                    {
                        Devices.Remove(device);
                    }
                }

                // Update data
                foreach (var deviceCurrent in Devices.ToArray())
                {
                    var device = result.Devices.FirstOrDefault(d => d.IeeeAddress == deviceCurrent.IeeeAddress);
                    if (device != null)
                    {
                        // An announced entry is a placeholder built only from network and IEEE
                        // address. It is swapped for a model-specific view model once the backend
                        // lists it.
                        if (deviceCurrent is AnnouncedDeviceViewModel)
                        {
                            // We must recreate device instance for ViewModel (since ViewModel is based on Model)
                            var d = CreateDeviceViewModel(device);
                            // Replacing at the same index keeps the row in place instead of moving
                            // it to the end.
                            Devices[Devices.IndexOf(deviceCurrent)] = d;
                            // The new instance is passed the placeholder so its Update can take
                            // whatever state the placeholder gathered before the swap.
                            d.Update(deviceCurrent);
                            continue;
                        }

                        deviceCurrent.Update(device);
                    }
                }

                // Add new devices
                foreach (var device in result.Devices.ToArray())
                {
                    // Only addresses absent after the first two passes are appended, so an address
                    // is never added twice by one reload.
                    if (!Devices.Any(d => d.IeeeAddress == device.IeeeAddress))
                    {
                        Devices.Add(CreateDeviceViewModel(device));
                    }
                }
            }
            finally
            {
                // Released in finally, so a timeout or HTTP failure never leaves the list locked
                // for later WebSocket events.
                _semaphoreDevices.Release();

                _logger.Info("### GetData-");
            }
        }

        /// <summary>
        /// Sends the removal request over the WebSocket and shows a wait cursor until it completes.
        /// The token source is never cancelled, so the call waits as long as the client allows.
        /// </summary>
        private async Task DeviceDelete(int networkAddress, string ieeeAddress)
        {
            using (new WaitCursor())
            {
                using var source = new CancellationTokenSource();
                var token = source.Token;

                await _webSocketsClient.DeviceRemoveAsync(networkAddress, ieeeAddress, token);
                return;
            }
        }

        /// <summary>
        /// Detaches the event handlers through Dispose(true) and suppresses the finalizer, so the
        /// leak warning is not logged.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs on every (re)connect, so the list is refreshed after a dropped connection. The
        /// fetch is marshalled to the UI dispatcher because it changes a collection that is bound
        /// to the view.
        /// </summary>
        private void WebSocketsClient_Connected(object sender, EventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(async () =>
            {
                try
                {
                    await GetData();
                }
                catch (Exception ex)
                {
                    // Errors are shown here because nothing above this handler would catch them.
                    HandleException(Resources_Hybrid.errorUnableToGetDeviceList, ex);
                }
            });
        }

        /// <summary>
        /// Routes a backend reload request through ReloadCommand on the UI thread, reusing its
        /// error handling.
        /// </summary>
        private void WebSocketsClient_ReloadRequested(object sender, EventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                ReloadCommand.Execute(null);
            });
        }

        /// <summary>
        /// Adds a placeholder for a newly announced device at the top of the list, so the installer
        /// sees it before the backend reports its model.
        /// </summary>
        private void WebSocketsClient_DeviceAdding(object sender, DeviceEventArgs e)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(async () =>
            {
                try
                {
                    // Runs on the UI thread and waits asynchronously while the permit is held, for
                    // example during an ongoing reload.
                    await _semaphoreDevices.WaitAsync();

                    _logger.Info("### WebSocketsClient_DeviceAdding+");

                    // Duplicate announcements, or an announcement for an address already listed,
                    // are ignored.
                    if (Devices.FirstOrDefault(d => d.IeeeAddress == e.IeeeAddress) == null)
                    {
                        // Only the two addresses are known here; the placeholder type keeps the
                        // configure, remove and parameter commands disabled until GetData replaces
                        // it.
                        var d = new AnnouncedDeviceViewModel(new GetDevicesDevice()
                        {
                            NetworkAddress = e.NetworkAddress,
                            IeeeAddress = e.IeeeAddress
                        });
                        Devices.Insert(0, d);
                    }
                }
                finally
                {
                    _semaphoreDevices.Release();

                    _logger.Info("### WebSocketsClient_DeviceAdding-");
                }
            });
        }

        /// <summary>
        /// Copies switch-action values from an attribute update into the matching device's
        /// SwitchAction slots. The plain key goes to slot 1, and keys with suffixes 21 to 24 go to
        /// the slot with the same number.
        /// </summary>
        private void ProcessUpdateAttribute(CommandUpdateAttributesRoot updateAttribute)
        {
            CommonDeviceViewModel deviceCurrent = null;

            try
            {
                _semaphoreDevices.Wait();

                _logger.Info("### ProcessUpdateAttribute+");

                // Updates for addresses not in the list are dropped. The early return still passes
                // through finally, so the permit is released.
                deviceCurrent = Devices.FirstOrDefault(d => d.IeeeAddress == updateAttribute.Address);

                if (deviceCurrent == null)
                {
                    return;
                }

                // Each key is optional and handled on its own, so one message may set any subset
                // of the five slots; for example, a message with only "switchaction_22" changes
                // slot 22 alone.
                if (updateAttribute.Attributes.ContainsKey("switchaction"))
                {
                    deviceCurrent.Attributes.SwitchAction[1] =
                       (SwitchActions)updateAttribute.Attributes["switchaction"];
                }

                if (updateAttribute.Attributes.ContainsKey("switchaction_21"))
                {
                    deviceCurrent.Attributes.SwitchAction[21] =
                       (SwitchActions)updateAttribute.Attributes["switchaction_21"];
                }

                if (updateAttribute.Attributes.ContainsKey("switchaction_22"))
                {
                    deviceCurrent.Attributes.SwitchAction[22] =
                       (SwitchActions)updateAttribute.Attributes["switchaction_22"];
                }

                if (updateAttribute.Attributes.ContainsKey("switchaction_23"))
                {
                    deviceCurrent.Attributes.SwitchAction[23] =
                       (SwitchActions)updateAttribute.Attributes["switchaction_23"];
                }

                if (updateAttribute.Attributes.ContainsKey("switchaction_24"))
                {
                    deviceCurrent.Attributes.SwitchAction[24] =
                       (SwitchActions)updateAttribute.Attributes["switchaction_24"];
                }
            }
            finally
            {
                _semaphoreDevices.Release();

                _logger.Info("### ProcessUpdateAttribute-");
            }
        }

        /// <summary>
        /// Handles incoming messages on the client's thread. Attribute updates take their own path;
        /// other messages must be XMessage to refresh link quality, timestamp, battery level and
        /// attributes.
        /// </summary>
        private void WebSocketsClient_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (e.Message is CommandUpdateAttributesRoot updateAttribute)
            {
                ProcessUpdateAttribute(updateAttribute);
                return;
            }

            if (e.Message is not XMessage message)
            {
                return;
            }

            CommonDeviceViewModel deviceCurrent = null;

            try
            {
                // The permit is held only for the lookup; the device properties are set after it
                // is released.
                _semaphoreDevices.Wait();

                _logger.Info("### WebSocketsClient_MessageReceived+");

                deviceCurrent = Devices.FirstOrDefault(d => d.IeeeAddress == message.From);
            }
            finally
            {
                _semaphoreDevices.Release();

                _logger.Info("### WebSocketsClient_MessageReceived-");
            }

            if (deviceCurrent == null)
            {
                return;
            }

            deviceCurrent.LinkQuality = message.LinkQuality;
            // Local time of the last message received from this device.
            deviceCurrent.UpdateTime = DateTime.Now;

            // Battery level applies only to battery-powered view models, and a missing level
            // leaves the previous value untouched.
            if (deviceCurrent is BatteryPoweredDeviceViewModel d)
            {
                if (message.BatteryLevel != null)
                {
                    d.BatteryLevel = (int?)message.BatteryLevel;
                }
            }

            // Any remaining device-specific fields are interpreted by the device's attribute
            // object.
            deviceCurrent.Attributes.UpdateFromMesssage(message);
        }

        /// <summary>
        /// Tracks firmware progress for one device; async void because it is an event handler and
        /// awaits a delay.
        /// </summary>
        private async void WebSocketsClient_FirmwareUpgrade(object sender, FirmwareUpgradeEventArgs e)
        {
            CommonDeviceViewModel device;

            try
            {
                _semaphoreDevices.Wait();

                _logger.Info("### WebSocketsClient_FirmwareUpgrade+");

                device = Devices.FirstOrDefault(d => d.IeeeAddress == e.IeeeAddress);
            }
            finally
            {
                _semaphoreDevices.Release();

                _logger.Info("### WebSocketsClient_FirmwareUpgrade-");
            }

            if (device != null)
            {
                // Any progress report marks the upgrade as pending, which makes
                // NetworkCanBeOpenedOrClosed false on the next timer tick.
                if (e.Progress != null)
                {
                    device.FirmwareUpgradePending = true;
                    device.FirmwareUpgradeProgress = (int)e.Progress;
                }

                // On completion the bar is held at 100 for 3 seconds before pending is cleared, so
                // the final state stays visible. If a new progress report sets pending during that
                // delay, it is still cleared at the end.
                if (e.Complete != null)
                {
                    device.FirmwareUpgradePending = true;
                    device.FirmwareUpgradeProgress = 100;

                    await Task.Delay(3000);

                    device.FirmwareUpgradePending = false;
                }
            }
        }

        private bool ReloadCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Network-type failures (HTTP, cancellation, timeout) get a user-oriented text and tips
        /// from the helper. Anything else is logged as fatal and shown with its full exception
        /// text.
        /// </summary>
        private void HandleException(string caption, Exception ex)
        {
            if (ex is HttpRequestException ||
                ex is OperationCanceledException ||
                ex is TimeoutException)
            {
                var helper = new HttpExceptionHelper();
                var (ExceptionStringHelper, TipString) = helper.ExceptionToStringAndTips(ex);

                var exStr = ExceptionStringHelper;
                var tips = TipString;

                _dialogService.ShowDialog(caption + "\n" + "\n" + exStr, true, Resources_Hybrid.titleError, DialogServiceButtons.OK, DialogServiceIcon.Error, "", "", tips);
            }
            else
            {
                _logger.Fatal(ex);
                _dialogService.ShowDialog(
                    $"{caption}\n\n{ex}",
                    true,
                    Resources_Hybrid.titleCriticalError,
                    DialogServiceButtons.OK,
                    DialogServiceIcon.Information
                );
            }
        }

        /// <summary>
        /// Manual reload; any failure, including the 10-second timeout in GetData, ends in an error
        /// dialog instead of propagating.
        /// </summary>
        private async Task ReloadCommandExecute()
        {
            try
            {
                await GetData();
            }
            catch (Exception ex)
            {
                HandleException(Resources_Hybrid.errorUnableToGetDeviceList, ex);
            }
        }

        /// <summary>
        /// Enabled only for a fully known device that is neither leaving the network nor reported
        /// as "Unconfigured"; nulls and other parameter types give false.
        /// </summary>
        private bool ConfigureCommandCanExecute(object parameter)
        {
            // Announced device are being configured
            if (parameter is AnnouncedDeviceViewModel)
            {
                return false;
            }

            if (parameter is CommonDeviceViewModel device)
            {
                // Compared with true so that only an explicit true blocks the command.
                if (device.Leaving == true)
                {
                    return false;
                }

                if (device.State == "Unconfigured")
                {
                    return false;
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Opens the configuration dialog for the device.
        /// </summary>
        private void ConfigureCommandExecute(object parameter)
        {
            var device = parameter as CommonDeviceViewModel;
            if (device == null)
            {
                return;
            }

            // The view model itself is handed to the dialog control, so any edits it makes act on
            // the listed instance.
            var dlg = new DeviceConfigurationControl(device);

            var result = _dialogService.ShowDialog(
                dlg,
                true,
                Resources_Hybrid.titleDeviceConfiguration,
                DialogServiceButtons.OKCancel,
                DialogServiceIcon.Question);
        }

        /// <summary>
        /// Any known device can be removed, even one that is leaving or unconfigured; only
        /// placeholders and non-device parameters are refused.
        /// </summary>
        private bool RemoveCommandCanExecute(object parameter)
        {
            // Announced device are being configured
            if (parameter is AnnouncedDeviceViewModel)
            {
                return false;
            }

            if (parameter is CommonDeviceViewModel device)
            {
               return true;
            }

            return false;
        }

        /// <summary>
        /// Asks for confirmation and, on Yes, sends the removal request. The entry stays in Devices
        /// until a later notification or reload drops it.
        /// </summary>
        private async Task RemoveCommandExecute(object parameter)
        {
            try
            {
                var device = parameter as CommonDeviceViewModel;
                if (device == null)
                {
                    return;
                }

                var txtRemoveDevice = string.Format(Resources_Hybrid.txtRemoveDeviceModel, device.Name);
                var txtRemoveDeviceModel = string.Format(Resources_Hybrid.txtRemoveDeviceModel, device.ModelName);
                // The dialog text is built from resource strings: two lines naming the device,
                // then the question, then the explanatory sentences, separated by CRLF.
                var text = txtRemoveDevice + "\r\n" +
                           txtRemoveDeviceModel + "\r\n" +
                           "\r\n" + Resources_Hybrid.txtRemoveDeviceQuestion + "\r\n" +
                           "\r\n" + Resources_Hybrid.txtRemoveDeviceSentence1 + " " + Resources_Hybrid.txtRemoveDeviceSentence2 + "\r\n" + Resources_Hybrid.txtRemoveDeviceSentence3;

                // only remove the device
                var result = _dialogService.ShowDialog(
                    text,
                    true,
                    Resources_Hybrid.titleRemoveDevice,
                    DialogServiceButtons.YesNo,
                    DialogServiceIcon.Warning);

                // Any answer other than Yes, including closing the dialog, cancels the removal.
                if (result != UserInputResult.Yes)
                {
                    return;
                }

                // A failed request is caught below and shown as a remove error.
                await DeviceDelete(device.NetworkAddress, device.IeeeAddress);

                // device will be removed from UI when WebSocket notification is received
                return;
            }
            catch (Exception ex)
            {
                HandleException(Resources_Hybrid.errorUnableToRemoveDevice, ex);
            }
        }

        /// <summary>
        /// Same gating as configure, plus the device's own HasParameters flag, so devices without
        /// parameters never enable the command.
        /// </summary>
        private bool ParametersCommandCanExecute(object parameter)
        {
            // Announced device are being configured
            if (parameter is AnnouncedDeviceViewModel)
            {
                return false;
            }

            if (parameter is CommonDeviceViewModel device)
            {
                if (device.Leaving == true)
                {
                    return false;
                }

                if (device.State == "Unconfigured")
                {
                    return false;
                }

                return device.HasParameters;
            }

            return false;
        }

        /// <summary>
        /// Reads the device's parameters and shows them in a dialog, asking battery devices to be
        /// woken first.
        /// </summary>
        private async Task ParametersCommandExecute(object parameter)
        {
            try
            {
                var device = parameter as CommonDeviceViewModel;
                if (device == null)
                {
                    return;
                }

                // If end device is battery powered then wait for user interaction
                if (!WaitForDeviceInteraction(device))
                {
                    return;
                }

                // The inner catch handles only WebSocket failures while reading parameters; every
                // other exception reaches the outer catch and HandleException.
                try
                {
                    var viewModel = new DeviceParametersViewModel();

                    using (new WaitCursor())
                    {
                        // The wait cursor covers only the parameter request, not the dialog that
                        // follows.
                        viewModel.Content = await device.GetParams();
                    }

                    var dlg = new DeviceParametersControl(viewModel);

                    var result = _dialogService.ShowDialog(
                        dlg,
                        true,
                        Resources_Hybrid.titleDeviceParameters,
                        DialogServiceButtons.OKCancel,
                        DialogServiceIcon.Question);
                }
                catch (ZigbeeWebSocketsException ex)
                {
                    // WebSocket failures show a fixed two-part message without exception details.
                    var text = $"{Resources_Hybrid.errorDeviceParameters1}" + "\r\n" + "\r\n" + $"{Resources_Hybrid.errorDeviceParameters2}";

                    var result = _dialogService.ShowDialog(
                        text,
                        true,
                        Resources_Hybrid.titleError,
                        DialogServiceButtons.OK,
                        DialogServiceIcon.Information);
                }
            }
            catch (Exception ex)
            {
                HandleException(Resources_Hybrid.errorUnableToViewDeviceParameters, ex);
            }
        }

        /// <summary>
        /// Idempotent: a second call returns at once. Only the explicit Dispose path unsubscribes,
        /// because the finalizer must not touch other managed objects.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                Unload();
                _timer.Stop();
                _timer.Dispose();
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Raises the notification on the timer thread so bindings re-read the property; nothing
        /// else triggers a refresh.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            OnPropertyChanged(nameof(NetworkCanBeOpenedOrClosed));
        }

        /// <summary>
        /// Chooses the view model type from the model string with exact, case-sensitive matching.
        /// Several strings can share a type, and any unlisted or null model gives
        /// UnknownDeviceViewModel, so the method never returns null.
        /// </summary>
        internal static CommonDeviceViewModel CreateDeviceViewModel(GetDevicesDevice device)
        {
            switch (device.Model)
            {
                case "CCT591011_AS":
                    return new WindowDoorSensorViewModel(device);

                case "CCT592011_AS":
                    return new WaterLeakageSensorViewModel(device);

                case "CCT595011_AS":
                    return new MotionSensorViewModel(device);

                case "CCT593011_AS":
                    return new TemperatureHumiditySensorViewModel(device);

                case "E8332RWMZB":
                    return new AvatarOn2KFreelocateViewModel(device);

                case "E8334RWMZB":
                    return new AvatarOn4KFreelocateViewModel(device);

                case "E8331SRY800ZB":
                    return new AvatarOn1GSwitchViewModel(device);

                case "E8332SRY800ZB":
                    return new AvatarOn2GSwitchViewModel(device);

                case "E8333SRY800ZB":
                    return new AvatarOn3GSwitchViewModel(device);

                case "A3N31SR800ZB_xx_C1":
                    return new AvatarOn1SwitchViewModel(device);

                case "A3N32SR800ZB_xx_C1":
                    return new AvatarOn2SwitchesViewModel(device);

                case "A3N33SR800ZB_xx_C1":
                    return new AvatarOn3SwitchesViewModel(device);

                case "E8331DST300ZB":
                    return new AvatarOn1GDimmerViewModel(device);

                case "E8332DST350ZB":
                    return new AvatarOn2GDimmerViewModel(device);

                case "E8331SCN200ZB":
                    return new AvatarOn1GBlindViewModel(device);

                case "E8332SCN300ZB":
                    return new AvatarOn2GBlindViewModel(device);

                case "PUCK/SWITCH/1":
                    return new MicroModuleSwitchViewModel(device);

                case "PUCK/DIMMER/1":
                    return new MicroModuleDimmerViewModel(device);

                case "PUCK/SHUTTER/1":
                    return new MicroModuleShutterViewModel(device);

                case "1GANG/SWITCH/2":
                    return new Relay1GSwitchViewModel(device);

                case "2GANG/SWITCH/2":
                    return new Relay2GSwitchViewModel(device);

                case "1GANG/1-10V/1":
                    return new OneToTen1GDimmerViewModel(device);

                case "2GANG/1-10V/1":
                    return new OneToTen2GDimmerViewModel(device);

                case "1GANG/DALI/1":
                    return new Dali1GDimmerViewModel(device);

                case "2GANG/DALI/1":
                    return new Dali2GDimmerViewModel(device);

                // Both strings create the same four-button view model.
                case "FLS/SYSTEM-M/4":
                case "FLS/AIRLINK/4":
                    return new WirelessFourButtonSwitchViewModel(device);

                case "SOCKET/OUTLET/1":
                case "SOCKET/OUTLET/2":
                    return new SocketOutletViewModel(device);

                case "SmartPlug":
                    return new SmartPlugViewModel(device);

                case "SMARTPLUG/1":
                    return new SmartPlugWiserViewModel(device);

                case "NHROTARY/DIMMER/1":
                    return new RotaryDimmer1ChannelViewModel(device);

                case "iTRV":
                    return new RadiatorThermostatViewModel(device);

                case "Thermostat":
                    return new ThermostatViewModel(device);

                case "W599001":
                case "W599501":
                    return new SmokeAlarmViewModel(device);

                case "LK Switch":
                    return new LKSwitchViewModel(device);

                case "NHMOTION/DIMMER/1":
                    return new MotionSensorDimmerViewModel(device);

                case "NHMOTION/SWITCH/1":
                    return new MotionSensorSwitchViewModel(device);

                case "NHPB/DIMMER/1":
                    return new OneGangDimmerViewModel(device);

                case "NHPB/SHUTTER/1":
                    return new OneGangShutterViewModel(device);

                case "NHPB/SWITCH/1":
                    return new OneGangSwitchViewModel(device);

                default:
                    return new UnknownDeviceViewModel(device);
            }
        }

        /// <summary>
        /// Returns true at once for mains-powered devices. For battery devices it shows a modal
        /// window over the main window and returns the window's result, so cancelling it stops the
        /// caller.
        /// </summary>
        internal static bool WaitForDeviceInteraction(CommonDeviceViewModel device)
        {
            // If end device is battery powered then wait for user interaction
            if (device is BatteryPoweredDeviceViewModel d)
            {
                var ok = WaitForDeviceInteractionWindow.ShowModalDialog(Application.Current.MainWindow, d);
                if (!ok)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
