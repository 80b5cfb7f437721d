/*
 * Holds the list of firmware downloads and runs them one at a time, in the order they were added.
 * Start awaits each download before beginning the next. After Cancel it starts no further
 * downloads, but it still enables Done when the loop ends. New items are added on the UI thread's
 * dispatcher so the bound collection is only changed there.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using lanleLor.Base;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Firmware;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
	public class FirmwareDownloadProgressViewModel : ViewModelBase, ICancellableViewModel
	{
		private readonly IEventAggregator _eventAggregator;
		private readonly FirmwareDownloadProgressButtonsViewModel _buttonsViewModel;
		private bool _isCancelled;

		public ICanCancelController CanCancelController { get; set; }
		public ViewModelBase AdditionalButtons { get; }
		public string CancelButtonCaption { get; private set; }
		public Visibility CancelButtonVisibility { get; }
		public ObservableCollection<FirmwareDownloadItemViewModel> FirmwareDownloads { get; }
		public FirmwareDownloadProgressViewModel(IEventAggregator eventAggregator)
		{
			_eventAggregator = eventAggregator;
			CancelButtonVisibility = Visibility.Collapsed;
			_buttonsViewModel = new FirmwareDownloadProgressButtonsViewModel(Done, Cancel);
			AdditionalButtons = _buttonsViewModel;
			FirmwareDownloads = new ObservableCollection<FirmwareDownloadItemViewModel>();
		}

		public void Done()
		{
			_eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(null);
		}

		public void Cancel()
		{
			_isCancelled = true;
			foreach (var firmwareDownload in FirmwareDownloads)
				firmwareDownload.Cancel();
		}

		/// <summary>
		/// Because each item is awaited in turn, a Cancel during one download cancels the current
		/// job and leaves later items NotStarted. The loop still reaches EnableDoneButton.
		/// </summary>
		public async void Start()
		{
			_isCancelled = false;
			foreach (var firmwareDownload in FirmwareDownloads)
			{
				if(!_isCancelled)
					await firmwareDownload.Start();
			}
			EnableDoneButton();
		}

		public bool CanCancel()
		{
			// Returns true only when every download has left NotStarted; an empty list also gives
			// true.
			return FirmwareDownloads.All(fwivwm => fwivwm.State != FirmwareDownloadingState.NotStarted);
		}

		public void AddFirmwareToDownload(FirmwareDownloadJob downloadJob)
		{
			var firmwareDownloadItemViewModel = new FirmwareDownloadItemViewModel(downloadJob);
			// Dispatcher.Invoke is synchronous, so the item is already in the collection when this
			// method returns.
			Application.Current.Dispatcher.Invoke(() => {   FirmwareDownloads.Add(firmwareDownloadItemViewModel); }, DispatcherPriority.Normal);		
		}

		void EnableDoneButton()
		{
			Application.Current.Dispatcher.Invoke(() => { _buttonsViewModel.EnableDoneButton(); });
		}
	}
}
