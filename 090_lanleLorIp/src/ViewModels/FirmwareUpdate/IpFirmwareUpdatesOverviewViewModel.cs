/*
 * Mirrors the firmware provider's connection status for an update overview. The status is copied
 * at construction. It is refreshed whenever the provider raises PropertyChanged for "Status", and
 * that change is re-raised as "ConnectionStatus". Dispose unsubscribes from the provider.
 */
namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
	using System.ComponentModel;
	using Base.Updates;
	using Base.ViewModels;
	using Firmware;
	using Utils;

	public class IpFirmwareUpdatesOverviewViewModel : ViewModelBase, IUpdateOverview
	{
		readonly IFirmwareProvider _firmwareProvider;
		ConnectionStatus _connectionStatus;

		public IpFirmwareUpdatesOverviewViewModel(IFirmwareProvider firmwareProvider)
		{
			_firmwareProvider = firmwareProvider;
			_connectionStatus = _firmwareProvider.Status;
			_firmwareProvider.PropertyChanged += FirmwareProviderOnPropertyChanged;
		}

		void FirmwareProviderOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// Changes to any other provider property are ignored.
			if (propertyChangedEventArgs.PropertyName == "Status")
			{
				_connectionStatus = _firmwareProvider.Status;
				OnPropertyChanged("ConnectionStatus");
			}
		}

		/// <summary>
		/// IsVisible and UpdateState have no setters, so they keep their default values.
		/// </summary>
		public bool IsVisible { get; }
		public AssemblyState UpdateState { get; }

		public ConnectionStatus ConnectionStatus => _connectionStatus;

		public void Refresh()
		{
		}

		public override void Dispose()
		{
			base.Dispose();
			_firmwareProvider.PropertyChanged -= FirmwareProviderOnPropertyChanged;
		}
	}
}
