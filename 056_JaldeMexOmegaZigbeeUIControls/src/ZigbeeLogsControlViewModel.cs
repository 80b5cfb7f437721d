/*
 * Fetches the hub's log text over HTTP, turns it into timestamped entries and exposes them through
 * a view sorted newest first. Load runs one reload and starts a ten-second timer whose ticks
 * reload only while AutoReload is true. Unload, also reached from Dispose, stops that timer. Every
 * reload goes through ReloadCommandExecute and its single semaphore, so fetches never overlap.
 * Each successful reload replaces Entries with a fresh collection rather than editing the old one.
 * Export writes the current entries to a chosen text file, one entry per line.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Win32;
using NLog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Zigbee.UI.Models;
using JaldeMex.Omega.Zigbee.UI.Resources;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
    public class ZigbeeLogsControlViewModel : NotifyPropertyChangedBase, IDisposable
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private bool _disposed;
        private readonly IZigbeeHttpClient _httpClient;
        private readonly IZigbeeWebSocketsClient _webSocketsClient;

        private readonly IConfigSettings _configSettings;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Replaced whole on each reload rather than edited. The export loop reads it under
        /// _entriesLocker, so a swap cannot happen mid-export.
        /// </summary>
        private ObservableCollection<LogEntry> _entries;
        private readonly object _entriesLocker = new object();

        /// <summary>
        /// Initial and maximum count of one, so at most one GetData runs at a time. A reload
        /// requested during a fetch waits, then fetches again.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim = new(1, 1);

        private readonly CollectionView _collectionView;
        private System.Timers.Timer _autoReloadTimer;
        private ICollectionView _tableDataWrapper;
        private string _outputDirectory;

        public ZigbeeLogsControlViewModel(IZigbeeHttpClient httpClient, IZigbeeWebSocketsClient webSocketsClient)
        {
            _configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;
            _dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            _httpClient = httpClient;
            _webSocketsClient = webSocketsClient;

            ReloadCommand = new CommandHandler(async param => await ReloadCommandExecute(), param => ReloadCommandCanExecute());
            ExportCommand = new CommandHandler(param => ExportCommandExecute(), param => ExportCommandCanExecute());

            var mainFolder = _configSettings.SoftwareDocumentFolderPath;
            var projectFolder = _configSettings.OmegaProjectFolderPath;

           // Exports start in the configured backup folder under the document folder. After a
           // successful pick, this becomes the chosen file's directory.
           _outputDirectory = Path.Combine(mainFolder, _configSettings.BackupFolder);
        }

        /// <summary>
        /// Only warns when Dispose was never called. Dispose(false) skips Unload, so the timer is
        /// not touched from the finalizer.
        /// </summary>
        ~ZigbeeLogsControlViewModel()
        {
            if (_disposed == false)
            {
                _logger.Warn("There is a disposable object which hasn't been disposed before the finalizer call: " + GetType().Name);
            }

            Dispose(false);
        }

        public ICommand ReloadCommand { get; }

        public ICommand ExportCommand { get; }

        public ObservableCollection<LogEntry> Entries
        {
            get
            {
                lock (_entriesLocker)
                {
                    return _entries;
                }
            }

            set
            {
                lock (_entriesLocker)
                {
                    _entries = value;
                    TableDataWrapper = CollectionViewSource.GetDefaultView(_entries);
                    // A new collection gets its own default view with no sort, so the descending
                    // DateTime sort is added again each time Entries is assigned.
                    TableDataWrapper.SortDescriptions.Add(new SortDescription("DateTime", ListSortDirection.Descending));
                    OnPropertyChanged(nameof(Entries));
                    OnPropertyChanged(nameof(CollectionView));
                }
            }
        }

        public bool AutoReload { get; set; }

        public CollectionView CollectionView => _collectionView;

        public ICollectionView TableDataWrapper
        {
            get => _tableDataWrapper;
            set
            {
                _tableDataWrapper = value;
                OnPropertyChanged(nameof(TableDataWrapper));
            }
        }

        public void Load()
        {
            // Trigger an initial reload
            Application.Current.Dispatcher.Invoke(ReloadCommandExecute);

            _autoReloadTimer = new System.Timers.Timer();
            _autoReloadTimer.Interval = 10000; // msec
            // With AutoReset true, the timer fires every 10000 ms until Unload. Ticks happen
            // whether or not AutoReload is set; the handler checks the flag each time.
            _autoReloadTimer.AutoReset = true;
            _autoReloadTimer.Elapsed += AutoReloadTimer_Elapsed;
            _autoReloadTimer.Start();
        }

        public void Unload()
        {
            // A call before Load, or a second call, finds the field null and does nothing.
            if (_autoReloadTimer != null)
            {
                _autoReloadTimer.Stop();
                _autoReloadTimer.Elapsed -= AutoReloadTimer_Elapsed;
                _autoReloadTimer.Dispose();
                _autoReloadTimer = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Elapsed is raised on a thread-pool thread. The reload is therefore marshalled to the UI
        /// thread, where the Entries setter creates its collection view and raises change
        /// notifications.
        /// </summary>
        private void AutoReloadTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (AutoReload == true)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ReloadCommand.Execute(null);
                });
            }
        }

        private async Task GetData()
        {
            // With no websocket connection nothing is fetched and the previous Entries stay on
            // screen.
            if (_webSocketsClient.IsConnected == true)
            {
                using (var cancellationTokenSource = new CancellationTokenSource())
                {
                    var ct = cancellationTokenSource.Token;
                    GetLogsData logs = await _httpClient.GetLogsAsync(ct);

                    // Current lines are parsed first and Previous lines appended after them, so
                    // the collection itself is not in time order. The view's DateTime sort is what
                    // puts the newest entries first.
                    var newEntries = new ObservableCollection<LogEntry>();

                    // current Log.log file
                    ParseLogLines(newEntries, logs.Current.Split('\n'));

                    // old Log.log file exists
                    if (logs.Previous != null)
                    {
                        ParseLogLines(newEntries, logs.Previous.Split('\n'));
                    }

                    // Assign the new collection to the Bindable property
                    Entries = newEntries;
                }
            }
        }

        public bool ReloadCommandCanExecute()
        {
            return true;
        }

        public async Task ReloadCommandExecute()
        {
            try
            {
                try
                {
                    // Any exception from the wait, the fetch or the parsing reaches the outer
                    // catch. It shows one error dialog instead of escaping the async command or
                    // the timer tick.
                    await _semaphoreSlim.WaitAsync();
                    await GetData();
                }
                finally
                {
                    _semaphoreSlim.Release();
                }
            }
            catch (Exception e)
            {
                // HttpExceptionHelper turns the exception into a readable message plus tips. The
                // dialog shows them under the localized header.
                var (actualMessage, tips) = new HttpExceptionHelper().ExceptionToStringAndTips(e);
                string message = Resources_Hybrid.errorUnableToGetLogData;
                message += "\n\n" + actualMessage;
                _dialogService.ShowDialog(message, true, Resources_Hybrid.titleError, DialogServiceButtons.Ok, DialogServiceIcon.Error, "", "", tips, true, null);
            }
        }
        private bool ExportCommandCanExecute()
        {
            // Keeps Export disabled until a reload has produced at least one entry.
            return (Entries is not null && Entries.Count > 0);
        }

        private void ExportCommandExecute()
        {
            try
            {
                if (!System.IO.Directory.Exists(_outputDirectory))
                {
                    System.IO.Directory.CreateDirectory(_outputDirectory);
                }

                string destination = SelectDestinationFile(_outputDirectory, "zigbee-logs.txt");

                // An empty string means the dialog was cancelled.
                if (destination == string.Empty)
                {
                    return;
                }

                if (File.Exists(destination))
                {
                    File.Delete(destination);
                }

                // The next export starts in whatever folder the user picked this time.
                _outputDirectory = Path.GetDirectoryName(destination);

                StringBuilder sb = new();

                // The lock is held for the whole loop, so a reload finishing during the export
                // cannot swap _entries while it is enumerated. Entries are written in collection
                // order, Current file first, not in the grid's sorted order. Each entry is written
                // as its ToString followed by '\n'.
                lock (_entriesLocker)
                {
                    foreach (var entry in _entries)
                    {
                        sb.Append($"{entry}\n");
                    }
                }

                File.WriteAllText(destination, sb.ToString());
            }
            catch (Exception e)
            {
                string header = Resources_Hybrid.errorUnableToExportLogData;

                // File-system failures show only their message under the normal error title. Any
                // other exception shows its full text under the critical-error title.
                if (e is IOException ||
                    e is DirectoryNotFoundException ||
                    e is UnauthorizedAccessException ||
                    e is PathTooLongException ||
                    e is System.Security.SecurityException)
                {
                    string message = e.Message;
                    _dialogService.ShowDialog(header + "\n\n" + message, true, Resources_Hybrid.titleError, DialogServiceButtons.Ok, DialogServiceIcon.Error, "", "", null, true, null);
                }
                else
                {
                    _dialogService.ShowDialog(string.Format("{0}\n\n{1}", header, e), true, Resources_Hybrid.titleCriticalError, DialogServiceButtons.Ok, DialogServiceIcon.Information, "", "", null, true, null);
                }
            }
        }

        private static string SelectDestinationFile(string defaultDirectory, string fileName)
        {
            SaveFileDialog dialog = new SaveFileDialog
            {
                AddExtension = true,
                CheckFileExists = false,
                OverwritePrompt = true,
                Filter = Resources_Hybrid.txtTextFile + "|*.txt",
                Title = Resources_Hybrid.titleSaveAs,
                DefaultExt = ".txt",
                FileName = fileName,
                InitialDirectory = defaultDirectory
            };

            var result = dialog.ShowDialog();

            // ShowDialog returns a nullable bool. Only an explicit true, meaning the user pressed
            // Save, yields the path; false or null give an empty string.
            if (result.HasValue == true && result.Value == true)
            {
                return dialog.FileName;
            }

            return string.Empty;
        }

        private void Dispose(bool disposing)
        {
            // Later calls return at once. Only an explicit Dispose stops the timer through Unload.
            if (_disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                Unload();
            }

            _disposed = true;
        }

        /// <summary>
        /// Each line containing a bracketed yyyy-MM-dd HH:mm:ss stamp starts a new entry. For a
        /// line "[yyyy-MM-dd HH:mm:ss] Joined", the entry gets that DateTime and the trimmed first
        /// message "Joined". Lines without a stamp are appended untrimmed to the most recent entry,
        /// and empty ones are skipped. Lines before the first stamp go to the initial entry, which
        /// is never added, so they are dropped.
        /// </summary>
        internal static void ParseLogLines(ObservableCollection<LogEntry> entries, string[] lines)
        {
            LogEntry entry = new LogEntry();
            foreach (var line in lines)
            {
                // The pattern is not anchored, so any text before the bracket is ignored. A stamp
                // with the right digit shape but an impossible value, such as month 13, makes
                // ParseExact throw a FormatException, which ends the reload in its error dialog.
                Regex regex = new Regex(@"\[(?'datetime'\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2})\](?'message'.*)");

                Match match = regex.Match(line);

                if (match.Success)
                {
                    string timeStampStr = match.Groups["datetime"].Value;
                    string message = match.Groups["message"].Value.Trim();
                    entry = new LogEntry
                    {
                        DateTime = DateTime.ParseExact(timeStampStr, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                    };
                    entry.Messages.Add(message);
                    entries.Add(entry);
                }
                else
                {
                    if (!string.IsNullOrEmpty(line)) entry.Messages.Add(line); // Add continuation lines to the current entry
                }
            }
        }
    }
}
