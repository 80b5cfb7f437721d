/*
 * Shows the download of one firmware file and reports its result. Start records the start time,
 * sets the state to InProgress, copies the job's progress events into bindable properties and runs
 * the job's async download. When the download ends, a continuation logs the duration and byte
 * counts and sets the state to Done or Error. For errors it picks a localized message from the
 * exception type. Cancel only forwards to the job; the continuation then decides the final state.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using lanleLor.Base;
using lanleLor.Base.Logger;
using lanleLor.Base.ViewModels;
using lanleLor.Ip.Firmware;
using JetBrains.Annotations;

namespace lanleLor.Ip.ViewModels.FirmwareUpdate
{
	public class FirmwareDownloadItemViewModel : ViewModelBase
	{
		private readonly FirmwareDownloadJob _downloadJob;
		private int _progress;
		private long _bytesDownloaded;
		private long _totalBytes;

		private FirmwareDownloadingState _firmwareDownloadingState;
		private Visibility _downloadedBytesVisibility;
		private string _statusMessage;
		private DateTime _startTime;

		public string FirmwareFileName { get; }

		public int Progress
		{
			get => _progress;
			set
			{
				_progress = value;
				OnPropertyChanged("Progress");
			}
		}

		public string ProgressRenderedToPercents { get; private set; }

		public long BytesDownloaded
		{
			get => _bytesDownloaded;
			set
			{
				_bytesDownloaded = value;
				OnPropertyChanged("BytesDownloaded");
			}
		}

		public long TotalBytes
		{
			get => _totalBytes;
			set
			{
				_totalBytes = value;
				OnPropertyChanged("TotalBytes");
			}
		}

		public FirmwareDownloadingState State
		{
			get => _firmwareDownloadingState;
			set
			{
				_firmwareDownloadingState = value;
				// Leaving InProgress for any state hides the byte counter.
				if (value != FirmwareDownloadingState.InProgress)
					DownloadedBytesVisibility = Visibility.Collapsed;
				OnPropertyChanged("State");
			}
		}

		public string StatusMessage
		{
			get => _statusMessage;
			set
			{
				_statusMessage = value;
				OnPropertyChanged("StatusMessage");
			}
		}

		public Visibility DownloadedBytesVisibility
		{
			get => _downloadedBytesVisibility;
			private set
			{
				_downloadedBytesVisibility = value;
				OnPropertyChanged("DownloadedBytesVisibility");
			}
		}

		public FirmwareDownloadItemViewModel(FirmwareDownloadJob downloadJob)
		{
			_downloadJob = downloadJob;
			FirmwareFileName = downloadJob.FileName; 
		}

		public void Cancel()
		{
			_downloadJob.Cancel();
		}

		public Task Start()
		{
			_startTime = DateTime.Now;
			State = FirmwareDownloadingState.InProgress;
           
			// Each progress event from the job updates the percentage, the rendered text and the
			// byte counts.
			_downloadJob.ProgressUpdated += (sender, args) => ProgressAction(args);
			return _downloadJob.StartDownloadFileAsync()
				.ContinueWith(task =>
				{
					var duration = DateTime.Now.Subtract(_startTime);

					Logger.GetLogger().LogInfo($"Download duration for {FirmwareFileName}: {duration.TotalSeconds}s, bytes downloaded: {BytesDownloaded}/{TotalBytes}");
					// Done requires both a download without an exception and a job that was not
					// canceled. A job canceled without an exception ends in Error, and
					// HandleException(null) returns at once, so StatusMessage keeps its previous
					// value.
					if (task.Exception == null && !_downloadJob.IsCanceled)
					{
						State = FirmwareDownloadingState.Done;
						return;
					}

					State = FirmwareDownloadingState.Error;
					HandleException(task.Exception);
				});
		}

		private void ProgressAction(FirmwareDownloadProgressEventArgs args)
		{
			Progress = args.Progress;
			// ProgressRenderedToPercents has a private auto-setter with no notification, so the
			// change is raised here by hand; progress 42 gives "42%".
			ProgressRenderedToPercents = $"{Progress}%";
			OnPropertyChanged("ProgressRenderedToPercents");
			BytesDownloaded = args.BytesDownloaded;
			TotalBytes = args.TotalBytes;
		}

		private void HandleException([CanBeNull]AggregateException exception)
		{
			if(exception == null)
				return;
			string description;
			// Only the aggregate's InnerException is inspected. A WebException with status
			// RequestCanceled maps to "Canceled", ProtocolError (the server answered with an HTTP
			// error) maps to "FileDoesNotExistOnServer", and every other status maps to
			// "ConnectionBroken".
			if (exception.InnerException is WebException webEx)
			{
				Logger.GetLogger().LogError(webEx, "Error when downloading firmware (" + FirmwareFileName + "): " + webEx.Message);
				if(webEx.InnerException != null)
					Logger.GetLogger().LogError(webEx.InnerException, "Error when downloading firmware (" + FirmwareFileName + "): " + webEx.InnerException.Message);
				if (webEx.Status == WebExceptionStatus.RequestCanceled)
					description = "Canceled".Localized();
				else if (webEx.Status == WebExceptionStatus.ProtocolError)
					description = "FileDoesNotExistOnServer".Localized();
				else
					description = "ConnectionBroken".Localized();
			}
			else if (exception.InnerException is IOException ioe)
			{
				// File-system failures while writing the download map to "ErrorWritingFile". Any
				// other exception type maps to "UnexpectedError".
				Logger.GetLogger().LogError(ioe, "Error when downloading firmware: " + ioe.Message);
				description = "ErrorWritingFile".Localized();
			}
			else
				description = "UnexpectedError".Localized();

			State = FirmwareDownloadingState.Error;
			this.StatusMessage = description;
		}
	}
}
