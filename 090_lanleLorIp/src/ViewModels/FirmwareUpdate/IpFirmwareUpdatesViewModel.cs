/*
 * Drives the firmware updates tab. It keeps AvailableFirmwares, one FirmwareViewModel per
 * firmware, in step with the provider's list. It also switches between the firmware list and a
 * no-firmware notice. The constructor subscribes to FirmwaresAvailableChanged and then syncs once.
 * Entering the tab asks the provider to reload and shows the tab's help page.
 */
namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Windows;
	using Base.Interfaces;
	using Base.ViewModels;
	using Firmware;
	using Microsoft.Practices.Prism.Events;

	public class IpFirmwareUpdatesViewModel : UpdatesTabViewModelBase, IUpdatesTab
	{
		readonly IFirmwareProvider _firmwareProvider;
		private readonly IHelpDisplayer _helpDisplayer;
		Visibility _firmwareUpdatesVisibility;
		public IFirmwareProvider FirmwareProvider { get; }
		public ObservableCollection<FirmwareViewModel> AvailableFirmwares { get; }

		Visibility _informationAboutNoFirmwaresVisibility = Visibility.Collapsed;

		public IpFirmwareUpdatesViewModel(IFirmwareProvider firmwareProvider, IEventAggregator eventAggregator, IHelpDisplayer helpDisplayer) : base(eventAggregator)
		{
			AvailableFirmwares = new ObservableCollection<FirmwareViewModel>();
			TabHeader = new IpFirmwareUpdatesHeaderViewModel();
			Overview = new IpFirmwareUpdatesOverviewViewModel(firmwareProvider);
			_firmwareProvider = firmwareProvider;
			FirmwareProvider = firmwareProvider;
			_helpDisplayer = helpDisplayer;

			_firmwareProvider.FirmwaresAvailableChanged += (sender, args) =>
				{
					RefreshVieWModelAfterAvailableFirmwareChange();
				};

			// The initial sync sets both visibilities before any change event arrives.
			RefreshVieWModelAfterAvailableFirmwareChange();
		}

		public Visibility FirmwareUpdatesVisibility
		{
			get { return _firmwareUpdatesVisibility; }
			private set
			{
				_firmwareUpdatesVisibility = value;
				OnPropertyChanged("FirmwareUpdatesVisibility");
			}
		}

		public Visibility InformationAboutNoFirmwaresVisibility
		{
			get { return _informationAboutNoFirmwaresVisibility; }
			private set
			{
				_informationAboutNoFirmwaresVisibility = value;
				OnPropertyChanged("InformationAboutNoFirmwaresVisibility");
			}
		}

		void RefreshVieWModelAfterAvailableFirmwareChange()
		{
			// Visibility is decided from the provider's full list, before the skip below, so the
			// excluded file counts as an available firmware.
			if (_firmwareProvider.AvailableFirmwares.Any())
			{
				FirmwareUpdatesVisibility = Visibility.Visible;
				InformationAboutNoFirmwaresVisibility = Visibility.Collapsed;
			}
			else
			{
				FirmwareUpdatesVisibility = Visibility.Collapsed;
				InformationAboutNoFirmwaresVisibility = Visibility.Visible;
			}

			// Drops view models whose firmware the provider no longer offers. ToList copies the
			// matches so the collection isn't changed while it is being enumerated.
			foreach (var stale in AvailableFirmwares.Where(vm => !_firmwareProvider.AvailableFirmwares.Any(f => vm.Firmware.Equals(f))).ToList())
			{
				AvailableFirmwares.Remove(stale);
			}

			// Adds a view model only for firmware not already present (matched with Equals), so
			// existing view models are kept rather than recreated.
			foreach (var firmware in _firmwareProvider.AvailableFirmwares)
			{
				// This one file name is never listed.
				if (firmware?.FileName == "ABAS_121_FW_xx_V1.0.5212.1.enc")
				{
					continue;
				}

				var viewModel = AvailableFirmwares.FirstOrDefault(f => f.Firmware.Equals(firmware));
				if (viewModel == null)
				{
					viewModel = new FirmwareViewModel(firmware, _firmwareProvider);
					AvailableFirmwares.Add(viewModel);
				}
			}
		}

		/// <summary>
		/// Read live from the provider on each access, not cached.
		/// </summary>
		public override object Status => _firmwareProvider.Status;

		public IUpdateOverview Overview { get; }

		public override void OnTabEnter()
		{
			// Reload runs before the help page is shown each time the tab is entered.
			_firmwareProvider.Reload();
			_helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("lanleLor.Ip.Help.Help_IpFirmwares_{0}.html"));
		}
	}
}
