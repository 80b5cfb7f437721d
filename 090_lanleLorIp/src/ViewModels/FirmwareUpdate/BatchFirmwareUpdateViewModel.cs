/*
 * Prepares and runs a firmware update for a batch of devices. The constructor filters the devices
 * and checks their bus state to choose which warnings to show. It groups the devices by type so
 * the user picks one firmware per type, and asks the batch updater for one update item per device.
 * Start stays enabled only while every device type has a selected firmware; Start then launches
 * each item with its type's firmware. Each item reports when it stops, and once all have succeeded
 * or failed the Done button appears. Done and Cancel stop the discovery search and reset the
 * notification receiver host.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Base.Localization;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.Firmware.IPX;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Ip.ViewModels.DevicesList.Commands;
using lanleLor.Utils.Firewall;
using Microsoft.Practices.Prism.Events;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
	public class BatchFirmwareUpdateViewModel : ViewModelBase, ICancellableViewModel
	{
		private readonly BatchFirmwareUpdateButtonsViewModel _additionalButtonsViewModel;
		private readonly IEventAggregator _eventAggregator;
		private readonly IIPDevicesListRefresher _refresher;
		private readonly IPathUtils _pathUtils;
		private readonly IDiscoveryService _discoveryService;

		public bool IsFirmwaresListEnabled
		{
			get => _isFirmwaresListEnabled;
			private set
			{
				_isFirmwaresListEnabled = value;
				OnPropertyChanged(nameof(IsFirmwaresListEnabled));
			}
		}
		Visibility _busStateWarningVisibility = Visibility.Collapsed;
		Visibility _firewallWarningVisibility = Visibility.Collapsed;
		Visibility _firewallCheckWarningVisibility = Visibility.Collapsed;
		Visibility _informationAboutNoFirmwaresAvailableVisibility = Visibility.Collapsed;
		private string _firewallBlockingPortsMessage;
		private Visibility _connectToTpLineInfoVisibility;
		private Visibility _disconnectFromTpLineInfoVisibility;
		/// <summary>
		/// Besides storing the mode, the setter sets the Start button's visibility and the toggle
		/// button's caption, so changing the mode also updates the button panel.
		/// </summary>
		private BatchFirmwareUpdateViewMode _batchFirmwareUpdateViewMode;
		public Visibility ConnectToTpLineInfoVisibility
		{
			get => _connectToTpLineInfoVisibility;
			private set
			{
				_connectToTpLineInfoVisibility = value;
				OnPropertyChanged(nameof(ConnectToTpLineInfoVisibility));
			}
		}
		public Visibility DisconnectFromTpLineInfoVisibility
		{
			get => _disconnectFromTpLineInfoVisibility;
			private set
			{
				_disconnectFromTpLineInfoVisibility = value;
				OnPropertyChanged(nameof(DisconnectFromTpLineInfoVisibility));
			}
		}

		public BatchFirmwareUpdateViewMode BatchFirmwareUpdateViewMode
		{
			get => _batchFirmwareUpdateViewMode;
			private set
			{
				_batchFirmwareUpdateViewMode = value;
				// The buttons view model must already exist when this runs, which is why the
				// constructor creates it before it first assigns the mode.
				if (value == BatchFirmwareUpdateViewMode.FirmwareUpdate)
				{
					_additionalButtonsViewModel.StartButtonVisibility = Visibility.Visible;
					_additionalButtonsViewModel.ToggleModeButtonText = LocalizableStrings.Instance.GetString("GoToFirewallInstructions");
				}
				else if (value == BatchFirmwareUpdateViewMode.FirewallInstructions)
				{
					_additionalButtonsViewModel.StartButtonVisibility = Visibility.Collapsed;
					_additionalButtonsViewModel.ToggleModeButtonText = LocalizableStrings.Instance.GetString("BackToUpdate");
				}
				OnPropertyChanged(nameof(BatchFirmwareUpdateViewMode));
			}
		}

		public ICommand ToggleMode { get; }
		private readonly IFirmwareUpdateNotificationReceiverHttpHostFactory _firmwareUpdateNotificationReceiverHttpHostFactory;

		public BatchFirmwareUpdateViewModel(
			IBatchFirmwareUpdater batchFirmwareUpdater,
			IEnumerable<IUpdateableDevice> devicesToBeUpdated,
			IFirmwareProvider firmwareProvider,
			IEventAggregator eventAggregator,
			IIPDevicesListRefresher refresher,
			IFirewallChecker firewallChecker,
			IFirmwareUpdateNotificationReceiverHttpHostFactory firmwareUpdateNotificationReceiverHttpHostFactory,
			IBranding branding,
			IPathUtils pathUtils,
			IFilter filter,
			IDiscoveryService discoveryService)
		{
			_pathUtils = pathUtils;
			_discoveryService = discoveryService;
			_firmwareUpdateNotificationReceiverHttpHostFactory = firmwareUpdateNotificationReceiverHttpHostFactory;
			// This is assigned first because the BatchFirmwareUpdateViewMode setter a few lines
			// below dereferences _additionalButtonsViewModel.
			AdditionalButtons = _additionalButtonsViewModel = new BatchFirmwareUpdateButtonsViewModel(Start, Cancel, Done, ToggleModeLogic);
			_additionalButtonsViewModel.ToggleModeButtonText = LocalizableStrings.Instance.GetString("GoToFirewallInstructions");
			firmwareProvider.Reload();
			BatchFirmwareUpdateViewMode = BatchFirmwareUpdateViewMode.FirmwareUpdate;
			InformationAboutNoFirmwaresAvailableVisibility = Visibility.Collapsed;
			ToggleMode = new DelegateBasedCommand(ToggleModeLogic);
			FirewallCheckResults = new ObservableCollection<FirewallCheckResult>();
			// Only devices the filter accepts take part. ToArray fixes the set so that the
			// bus-state check, the grouping and PrepareUpdate all see the same devices.
			devicesToBeUpdated = devicesToBeUpdated.Where(d=> filter.CheckIfDeviceShouldBeDisplayed(d)).ToArray();
			VerifyBusStateOfDevices(devicesToBeUpdated);
			_eventAggregator = eventAggregator;
			_refresher = refresher;
			// Keeps one entry per distinct device type; devices of types A, A, B give the two
			// types A and B, each getting one firmware list.
			var deviceTypes = devicesToBeUpdated.GroupBy(ud => ud.DeviceType).Select(g => g.First().DeviceType);
			AvailableFirmwares = deviceTypes.Select(dt => new FirmwaresForDeviceType(dt, firmwareProvider, f =>
			{
				// Each time a firmware selection changes for any type, the Start button's enabled
				// state is recomputed.
				ValidateAfterSomeSelectedFirmwareHasChanged();
			}, branding.CurrentBranding)).ToArray();
			CancelButtonVisibility = Visibility.Collapsed;
			// Each prepared item gets a stop handler, so the view model notices when every device
			// has finished.
			BatchFirmwareUpdateItems = batchFirmwareUpdater.PrepareUpdate(devicesToBeUpdated, discoveryService);
			foreach (var bui in BatchFirmwareUpdateItems)
				bui.FirmwareUpdateHasStopped += BatchFirmwareUpdateItemFirmwareUpdateHasStopped;
			// Sets the Start button's initial enabled state now that AvailableFirmwares exists.
			ValidateAfterSomeSelectedFirmwareHasChanged();
		}

		private void BatchFirmwareUpdateItemFirmwareUpdateHasStopped(object sender, EventArgs e)
		{
			// Done replaces Cancel only when no item is NotStarted or Running. Items that finished
			// while others are still running leave the buttons as they are.
			if (BatchFirmwareUpdateItems.All(bui=> bui.FirmwareUpdaterState == FirmwareUpdaterState.CompletedWithSuccess || bui.FirmwareUpdaterState == FirmwareUpdaterState.Error))
			{
				_additionalButtonsViewModel.CancelButtonVisibility = Visibility.Collapsed;
				_additionalButtonsViewModel.DoneButtonVisibility = Visibility.Visible;
			}
		}
		private void ValidateAfterSomeSelectedFirmwareHasChanged()
		{
			// The guard makes the method do nothing if it is called before AvailableFirmwares has
			// been assigned in the constructor.
			if(AvailableFirmwares == null)
				return;
			// Start needs a chosen firmware for every device type. With no device types, All
			// returns true and Start is enabled.
			_additionalButtonsViewModel.StartEnabled = AvailableFirmwares.All(ffdt => ffdt.SelectedFirmware != null);
		}

		private void VerifyBusStateOfDevices(IEnumerable<IUpdateableDevice> devices)
		{
			devices = devices.ToArray();
			// Selects devices with no required line state whose bus is neither Ok nor Unknown.
			// These are the ones the user is told to connect to the line.
			var devicesWithBusStateManuallyChangeableToOk = devices.Where(d => d.CytezaTpLineRequiredStateDuringUpdate == CytezaTpLineRequiredStateDuringUpdate.Undefined && d.BusState != BusState.Ok && d.BusState != BusState.Unknown).ToArray();
			// Selects devices that must be disconnected from the line during the update. They
			// drive the separate disconnect hint.
			var devicesWithBusStateAutomaticallyChangeableToDisconnected = devices.Where(d => d.CytezaTpLineRequiredStateDuringUpdate == CytezaTpLineRequiredStateDuringUpdate.Disconnected).ToArray();
			// The general bus warning shows if either group has a device. Each of the two hint
			// texts shows only for its own group.
			BusStateWarningVisibility = devicesWithBusStateManuallyChangeableToOk.Any() 
			                            || devicesWithBusStateAutomaticallyChangeableToDisconnected.Any() ? Visibility.Visible : Visibility.Collapsed;
			ConnectToTpLineInfoVisibility = devicesWithBusStateManuallyChangeableToOk.Any() ? Visibility.Visible : Visibility.Collapsed;
			DisconnectFromTpLineInfoVisibility = devicesWithBusStateAutomaticallyChangeableToDisconnected.Any() ? Visibility.Visible : Visibility.Collapsed;
		}

		public IEnumerable<BatchFirmwareUpdateItem> BatchFirmwareUpdateItems { get; }
		public string CancelButtonCaption { get; } = string.Empty;
		public ICanCancelController CanCancelController { get; set; }
		public IEnumerable<FirmwaresForDeviceType> AvailableFirmwares { get; }
		public ObservableCollection<FirewallCheckResult> FirewallCheckResults { get; }

		public Visibility BusStateWarningVisibility
		{
			get => _busStateWarningVisibility;
			private set
			{
				_busStateWarningVisibility = value;
				OnPropertyChanged("BusStateWarningVisibility");
			}
		}

		public Visibility FirewallCheckWarningVisibility
		{
			get => _firewallCheckWarningVisibility;
			private set
			{
				_firewallCheckWarningVisibility = value;
				OnPropertyChanged("FirewallCheckWarningVisibility");
			}
		}

		public string FirewallBlockingPortsMessage
		{
			get => _firewallBlockingPortsMessage;
			private set
			{
				_firewallBlockingPortsMessage = value;
				OnPropertyChanged("FirewallBlockingPortsMessage");
			}
		}

		public Visibility FirewallWarningVisibility
		{
			get => _firewallWarningVisibility;
			private set
			{
				_firewallWarningVisibility = value;
				OnPropertyChanged("FirewallWarningVisibility");
			}
		}

		public Visibility InformationAboutNoFirmwaresAvailableVisibility
		{
			get => _informationAboutNoFirmwaresAvailableVisibility;
			private set
			{
				_informationAboutNoFirmwaresAvailableVisibility = value;
				OnPropertyChanged("InformationAboutNoFirmwaresAvailableVisibility");
			}
		}

		private bool _isFirmwaresListEnabled = true;
		public void ToggleModeLogic()
		{
			// Flips between the two modes, so every call switches the view and, through the
			// setter, the buttons.
			BatchFirmwareUpdateViewMode = BatchFirmwareUpdateViewMode == BatchFirmwareUpdateViewMode.FirmwareUpdate ? BatchFirmwareUpdateViewMode.FirewallInstructions : BatchFirmwareUpdateViewMode.FirmwareUpdate;
		}

		public void Start()
		{
			// Start and the firmware lists are locked so the selection cannot change while the
			// updates run.
			_additionalButtonsViewModel.StartEnabled = false;
			IsFirmwaresListEnabled = false;
			_discoveryService.StartPoolingSearch();
			foreach (var batchFirmwareUpdateItem in BatchFirmwareUpdateItems)
				batchFirmwareUpdateItem.Start(AvailableFirmwares.First(d => d.DeviceType == batchFirmwareUpdateItem.Device.DeviceType).SelectedFirmware);
		}

		public void Done()
		{
			// Clears the busy indicator by publishing null, starts a fresh device search and
			// resets the notification receiver host after the batch.
			_discoveryService.StopPoolingSearch();
			_eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(null);
			_refresher.Search();
			_firmwareUpdateNotificationReceiverHttpHostFactory.Reset();
		}

		public void Cancel()
		{
			_additionalButtonsViewModel.CancelButtonVisibility = Visibility.Collapsed;
			// If nothing has started, nothing needs stopping, so Cancel finishes at once through
			// Done.
			if (BatchFirmwareUpdateItems.All(i => i.FirmwareUpdaterState == FirmwareUpdaterState.NotStarted))
			{
				Done();
				return;
			}

			// Running items are stopped one after another on a background task. Only after all
			// Stop calls return does the continuation show Done and reset the host. Done itself
			// runs later, when the user presses it.
			Task.Factory.StartNew(() =>
			{
				foreach (var batchFirmwareUpdateItem in BatchFirmwareUpdateItems.Where(b => b.FirmwareUpdaterState == FirmwareUpdaterState.Running))
					batchFirmwareUpdateItem.Stop();
			}).ContinueWith(t =>
			{
				_additionalButtonsViewModel.DoneButtonVisibility = Visibility.Visible;
				_firmwareUpdateNotificationReceiverHttpHostFactory.Reset();
			});
		}

		public bool CanCancel()
		{
			return false;
		}

		public ViewModelBase AdditionalButtons { get; }
		public Visibility CancelButtonVisibility { get; }
	}
}
