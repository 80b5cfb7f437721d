/*
 * Collects the gateway's network messages into a numbered table the view can bind to, and writes
 * that table to a CSV file. Load fetches the device list over HTTP with a ten-second limit and
 * then subscribes to the WebSocket client's MessageReceived event. Each message that arrives while
 * monitoring is on is moved to the UI thread, decoded into address, cluster, group, action and
 * data, matched to a device for name and model, and appended to Entries. Start and Stop only flip
 * the monitoring flag, Clear empties the table and restarts numbering, and Export saves the rows
 * through a save dialog. Unload or Dispose detaches the handler.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using NLog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Zigbee.Devices;
using JaldeMex.Omega.Zigbee.UI.Devices;
using JaldeMex.Omega.Zigbee.UI.Models;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;
using JaldeMex.Omega.Zigbee.UI.Resources;
using System.Text;
using System.Linq;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
    public class ZigbeeMonitorControlViewModel : NotifyPropertyChangedBase, IDisposable
    {
        #region Fields
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Taken by the Entries accessors and around the CSV loop in ExportCommandExecute; it
        /// covers reading or swapping the collection reference, not the Add calls made through that
        /// reference.
        /// </summary>
        private readonly object _entriesLocker = new object();
        private bool _disposed = false;
        /// <summary>
        /// Gate for MessageReceived: while false, incoming messages are dropped before they reach
        /// the UI thread. The constructor sets it to true, so rows are recorded as soon as Load
        /// subscribes.
        /// </summary>
        private bool _isMonitoring = false;
        /// <summary>
        /// Running row number; the handler pre-increments it, so the first row after construction
        /// or after Clear gets Id 1.
        /// </summary>
        private int _lastId = 0; // must be zero here
        /// <summary>
        /// Device list filled by Load; it stays null if the client was not connected or the request
        /// failed, and rows then get an empty Name and Model.
        /// </summary>
        private GetDevicesData _devices = null;
        private readonly IZigbeeHttpClient _httpClient = null;
        private readonly IZigbeeWebSocketsClient _webSocketsClient = null;
        private readonly IConfigSettings _configSettings = null;
        private readonly IDialogService _dialogService = null;
        private ObservableCollection<MonitorEntry> _entries;
        /// <summary>
        /// Folder the save dialog opens in; it starts as the backup folder under the software
        /// documents folder and is replaced by the folder of each file the user saves.
        /// </summary>
        private string _outputDirectory = null;
        #endregion

        #region Public Properties & Commands

        public ICommand StartCommand { get; }
        public ICommand StopCommand { get; }
        public ICommand ClearCommand { get; }
        public ICommand ExportCommand { get; }
        /// <summary>
        /// The setter swaps the whole collection and raises the change so that a bound table
        /// rebinds to the new instance.
        /// </summary>
        public ObservableCollection<MonitorEntry> Entries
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
                    OnPropertyChanged(nameof(ZigbeeMonitorControlViewModel.Entries));
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Settings and the dialog service come from DIHelper, while the two gateway clients are
        /// passed in. No network call happens here; the clients are first used in Load and in the
        /// commands.
        /// </summary>
        public ZigbeeMonitorControlViewModel(IZigbeeHttpClient httpClient, IZigbeeWebSocketsClient webSocketsClient)
        {
            // The DI service must be configured in OmegaZigbeeHybrid
            _configSettings = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.Omega.Configuration.IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;
            _dialogService = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.Omega.Common.Toolkit.IDialogService>() as JaldeMex.Omega.Common.Toolkit.IDialogService;
            _httpClient = httpClient;
            _webSocketsClient = webSocketsClient;
            _entries = new ObservableCollection<MonitorEntry>();
            StartCommand = new CommandHandler(param => this.StartCommandExecute(), param => this.StartCommandCanExecute());
            StopCommand = new CommandHandler(param => this.StopCommandExecute(), param => this.StopCommandCanExecute());
            ClearCommand = new CommandHandler(param => this.ClearCommandExecute(), param => this.ClearCommandCanExecute());
            ExportCommand = new CommandHandler(param => this.ExportCommandExecute(), param => this.ExportCommandCanExecute());
            _isMonitoring = true;
            var softwareDocumentFolder = _configSettings.SoftwareDocumentFolderPath;
            var omegaProjectFolderPath = _configSettings.OmegaProjectFolderPath;
            // With a documents folder Docs and a backup folder named Backup, the export folder is
            // Docs\Backup; it is only created when Export runs and finds it missing.
            _outputDirectory = Path.Combine(softwareDocumentFolder, _configSettings.BackupFolder);
        }

        /// <summary>
        /// Logs a warning when Dispose was never called; Dispose(false) then only marks the object
        /// as disposed and does not touch the WebSocket client.
        /// </summary>
        ~ZigbeeMonitorControlViewModel()
        {
            if (_disposed == false)
                _logger.Warn("There is a disposable object which hasn't been disposed before the finalizer call: " + GetType().Name);
            Dispose(false);
        }

        /// <summary>
        /// Pair every call with Unload, because each call adds another MessageReceived
        /// subscription. The device lookup is skipped when the client is not connected, but the
        /// subscription is made either way, so messages still appear, only without names.
        /// </summary>
        public async Task Load()
        {
            // Get devices names and models
            if (_webSocketsClient.IsConnected)
            {
                using (var cts = new CancellationTokenSource())
                {
                    // The device request is cancelled after 10000 ms, that is ten seconds; any
                    // exception this causes is handled by the catch below like any other failure.
                    cts.CancelAfter(10000);
                    var cancellationToken = cts.Token;
                    try
                    {
                        _devices = await _httpClient.GetDevicesAsync(cancellationToken);
                    }
                    catch (Exception ex)
                    {
                        // HttpExceptionHelper turns the exception into error text and a hint for
                        // the dialog; the failure is reported, and Load still goes on to
                        // subscribe.
                        var (errorInfo, hintInfo) = new HttpExceptionHelper().ExceptionToStringAndTips(ex);
                        string error = Resources.Resources_Hybrid.errorUnableToGetMonitorData;
                        string dialogMessage = error + "\n\n" + errorInfo;
                        _dialogService.ShowDialog(dialogMessage, true, Resources.Resources_Hybrid.titleError, DialogServiceButtons.Ok, DialogServiceIcon.Warning, "", "", hintInfo, true);
                    }
                }
            }

            if (_webSocketsClient != null)
                _webSocketsClient.MessageReceived += WebSocketsClient_MessageReceived;
        }

        public void Unload()
        {
            if (_webSocketsClient != null)
                _webSocketsClient.MessageReceived -= WebSocketsClient_MessageReceived;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on whichever thread the WebSocket client raises the event on. Dispatcher.Invoke
        /// moves the work to the UI thread, which WPF requires for a collection bound to the view,
        /// and it blocks the caller until the row has been added.
        /// </summary>
        private void WebSocketsClient_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (_isMonitoring == false)
                return;

            Application.Current.Dispatcher.Invoke(() =>
            {
                // Values shown when the message carries no such field: "-" for address, cluster
                // and data, an empty action and no group.
                string address = "-";
                string cluster = "-";
                int? group = null;
                string action = string.Empty;
                string data = "-";

                // Messages of type XMessage are decoded frame by frame; every other message is
                // handled as a plain command in the else branch.
                var command = e.Message as XMessage;
                if (command != null)
                {
                    address = command.From == null ? "-" : command.From.ToString();
                    cluster = command.Cluster == null ? "-" : command.Cluster.ToString();
                    group = command.Group;
                    // The frame blocks below run one after another and are not exclusive. A later
                    // block, such as level control or general command, overwrites the action and
                    // data that an earlier one set, so the last present frame in this order
                    // decides the row.
                    if (command.Cluster == DeviceCluster.GenIasZone)
                    {
                        if (command.Data.SsIasZoneClusterFrame != null)
                        {
                            action = command.Data.SsIasZoneClusterFrame.CommandIdentifier;
                            if (command.Data.SsIasZoneClusterFrame.StatusChange != null)
                                data = command.Data.SsIasZoneClusterFrame.StatusChange.ToString();
                        }
                    }
                    if (command.Cluster == DeviceCluster.GenWindowCovering && command.Data.ClosuresWindowCoveringClusterFrame != null)
                    {
                        action = command.Data.ClosuresWindowCoveringClusterFrame.CommandIdentifier;
                        if (command.Data.ClosuresWindowCoveringClusterFrame.StopOrStepLiftPercentage != null)
                            data = command.Data.ClosuresWindowCoveringClusterFrame.StopOrStepLiftPercentage.ToString();
                    }
                    if (command.Cluster == DeviceCluster.GenScenes && command.Data.ScenesClusterFrame != null)
                    {
                        action = command.Data.ScenesClusterFrame.CommandIdentifier;
                        if (command.Data.ScenesClusterFrame.RecallScene != null)
                            data = command.Data.ScenesClusterFrame.RecallScene.ToString();
                        else if (command.Data.ScenesClusterFrame.StoreScene != null)
                            data = command.Data.ScenesClusterFrame.StoreScene.ToString();
                    }
                    // From here on the checks test whether a frame is present rather than the
                    // cluster value, so they apply whatever cluster the message names.
                    if (command.Data.LevelControlClusterFrame != null)
                    {
                        action = command.Data.LevelControlClusterFrame.CommandIdentifier;
                        if (command.Data.LevelControlClusterFrame.MoveWithOnOff != null)
                            data = command.Data.LevelControlClusterFrame.MoveWithOnOff.ToString();
                        else if (command.Data.LevelControlClusterFrame.Move != null)
                            data = command.Data.LevelControlClusterFrame.Move.ToString();
                    }
                    // Only the first non-null member in this chain supplies the data text; any
                    // other members in the same frame are ignored.
                    if (command.Data.GeneralCommandFrame != null)
                    {
                        action = command.Data.GeneralCommandFrame.CommandIdentifier;
                        if (command.Data.GeneralCommandFrame.ReadAttributes != null)
                            data = command.Data.GeneralCommandFrame.ReadAttributes.ToString();
                        else if (command.Data.GeneralCommandFrame.ConfigureReportingResponse != null)
                            data = command.Data.GeneralCommandFrame.ConfigureReportingResponse.ToString();
                        else if (command.Data.GeneralCommandFrame.ReportAttributes != null)
                            data = command.Data.GeneralCommandFrame.ReportAttributes.ToString();
                        else if (command.Data.GeneralCommandFrame.ReadAttributesResponse != null)
                            data = command.Data.GeneralCommandFrame.ReadAttributesResponse.ToString();
                        else if (command.Data.GeneralCommandFrame.WriteAttributesResponse != null)
                            data = command.Data.GeneralCommandFrame.WriteAttributesResponse.ToString();
                    }
                    if (command.Data.OtaClusterFrame != null)
                    {
                        action = command.Data.OtaClusterFrame.CommandIdentifier;
                        if (command.Data.OtaClusterFrame.QueryNextImageRequest != null)
                            data = command.Data.OtaClusterFrame.QueryNextImageRequest.ToString();
                    }
                    // On/off frames set only the action; data keeps whatever an earlier block
                    // left, which is "-" by default.
                    if (command.Data.OnOffClusterFrame != null)
                    {
                        action = command.Data.OnOffClusterFrame.CommandIdentifier;
                    }
                }
                else
                {
                    // let's get base-command data
                    var baseCommand = e.Message as CommandCommon;
                    if (baseCommand != null)
                    {
                        action = baseCommand.Command;
                        // Reads, by reflection, a public instance property named Data on the
                        // message's runtime type. If there is no such property, data stays "-"; a
                        // null value gives an empty cell.
                        var dataInfo = e.Message.GetType().GetProperty("Data");
                        if (dataInfo != null)
                        {
                            var dataValue = dataInfo.GetValue(e.Message, null);
                            data = dataValue is null ? string.Empty : dataValue.ToString();
                        }
                    }
                }

                // The device is matched on the raw address text before it is formatted. Plain
                // commands keep the address "-", so they normally match no device and get an empty
                // Name and Model.
                GetDevicesDevice device = null;

                // Get device names and models
                if (_devices != null)
                    device = _devices.Devices.FirstOrDefault(d => d.IeeeAddress == address);

                // Id is pre-incremented: with _lastId at 4 the new row gets 5. LinkQuality is null
                // for messages that are not XMessage, and the address goes through
                // ZigbeeHelper.FormatIeeeAddress for display.
                Entries.Add(new MonitorEntry
                {
                    Id = ++_lastId,
                    DateTime = DateTime.Now,
                    Type = e.Type,
                    LinkQuality = command?.LinkQuality,
                    Address = ZigbeeHelper.FormatIeeeAddress(address),
                    Name = device == null ? string.Empty : device.Name,
                    Model = device == null ? string.Empty : device.Model,
                    Cluster = cluster,
                    Group = group,
                    Action = action,
                    Data = data
                });
            });
        }
        #region ICommand realizationation

        /// <summary>
        /// Command to start monitoring Zigbee network messages (if it was stopped)
        /// Should be disabled if the Zigbee network isn't available or monitoring is running.
        /// </summary>
        private bool StartCommandCanExecute() => _webSocketsClient.IsConnected && _isMonitoring == false;

        /// <summary>
        /// Only re-enables recording; messages that arrived while monitoring was stopped were
        /// dropped and are not recovered.
        /// </summary>
        private void StartCommandExecute()
        {
            _isMonitoring = true;
        }

        /// <summary>
        /// Command to stop monitoring Zigbee network messages (if it's running)
        /// Should be disabled if the Zigbee network is unavailable or the monitoring is stopped.
        /// </summary>
        private bool StopCommandCanExecute() => _webSocketsClient.IsConnected && _isMonitoring == true;

        /// <summary>
        /// Stops adding new rows; rows already in the table stay and can still be exported.
        /// </summary>
        private void StopCommandExecute()
        {
            _isMonitoring = false;
        }

        /// <summary>
        /// Command to clear the table with collected Zigbee messages.
        /// Should be disabled if the Zigbee network isn't available.
        /// </summary>
        private bool ClearCommandCanExecute() => _webSocketsClient.IsConnected;
        /// <summary>
        /// Resets numbering together with the table, so the next row gets Id 1 again.
        /// </summary>
        private void ClearCommandExecute()
        {
            Entries.Clear();
            _lastId = 0;
        }

        /// <summary>
        /// Command to export the table with collected Zigbee messages into a file.
        /// Should be disable if there is no one Zigbee message collected.
        /// </summary>
        private bool ExportCommandCanExecute() => Entries != null && Entries.Count > 0;
        /// <summary>
        /// Builds the whole CSV in memory and writes it in one call. If the save dialog is
        /// cancelled, it returns an empty string and the export ends without a file or a message.
        /// </summary>
        private void ExportCommandExecute()
        {
            try
            {
                if (Directory.Exists(_outputDirectory) == false)
                    Directory.CreateDirectory(_outputDirectory);
                var now = DateTime.Now;
                var destinationFile = SelectDestinationFile(_outputDirectory, $"zigbee-monitor-export-{now:yyyyMMddHHmmss}.csv");
                if (destinationFile == string.Empty)
                    return;
                // The dialog has already asked before overwriting, so an existing file is deleted
                // here and then recreated by WriteAllText.
                if (File.Exists(destinationFile))
                    File.Delete(destinationFile);
                // Remembering the user choice as the backup directory for the next operations.
                _outputDirectory = Path.GetDirectoryName(destinationFile);
                var sb = new StringBuilder();
                // Every field is wrapped in double quotes and each line ends with a line feed; the
                // time column keeps milliseconds, so a row recorded at 2 h 5 min 9.042 s shows
                // 02:05:09.042 after the date.
                lock (_entriesLocker)
                {
                    sb.Append("Number,Time,Type,LinkQuality,Address,Name,Model,Cluster,Group,Action,Data\n");
                    foreach (var entry in _entries)
                    {
                        sb.Append($"\"{entry.Id}\",\"{entry.DateTime:yyyy-MM-dd HH:mm:ss.fff}\",\"{entry.Type}\",\"{entry.LinkQualityStr}\"," +
                            $"\"{entry.Address}\",\"{EscapeCsv(entry.Name)}\",\"{EscapeCsv(entry.Model)}\",\"{entry.Cluster}\",\"{entry.Group}\",\"{entry.Action}\",\"{EscapeCsv(entry.Data)}\"\n");
                    }
                }
                File.WriteAllText(destinationFile, sb.ToString());
            }
            catch (Exception ex)
            {
                string title = Resources.Resources_Hybrid.errorUnableToExportMonitorData;
                // File-system and permission failures show a warning containing only the exception
                // message; any other exception is shown as a critical error with its full text,
                // including the stack trace.
                if (ex is IOException || ex is DirectoryNotFoundException || ex is UnauthorizedAccessException || ex is System.IO.PathTooLongException || ex is System.Security.SecurityException)
                {
                    string message = ex.Message;
                    _dialogService.ShowDialog(title + "\n\n" + message, true, Resources.Resources_Hybrid.titleError, DialogServiceButtons.Ok, DialogServiceIcon.Warning, "", "");
                }
                else
                {
                    var msg = $"{title}\n\n{ex.ToString()}";
                    _dialogService.ShowDialog(msg, true, Resources.Resources_Hybrid.titleCriticalError, DialogServiceButtons.Ok);
                }
            }
        }

        /// <summary>
        /// Returns the chosen full path, or an empty string when the dialog is cancelled or closed.
        /// ShowDialog returns a nullable bool and only true counts as a save; AddExtension with
        /// DefaultExt appends .csv when the user types a name without an extension.
        /// </summary>
        private static string SelectDestinationFile(string defaultDirectory, string fileName)
        {
            var dlg = new SaveFileDialog()
            {
                AddExtension = true,
                CheckFileExists = false,
                OverwritePrompt = true,
                Filter = Resources.Resources_Hybrid.txtCsvFile + "|*.csv",
                Title = Resources.Resources_Hybrid.titleSaveAs,
                DefaultExt = ".csv",
                FileName = fileName,
                InitialDirectory = defaultDirectory
            };
            var result = dlg.ShowDialog();
            if (result.HasValue && result.Value)
                return dlg.FileName;
            return string.Empty;
        }

        /// <summary>
        /// Doubles every double quote so the text can sit inside a quoted CSV field.
        /// </summary>
        private static string EscapeCsv(string text)
        {
            return text?.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Common disposing method
        /// </summary>
        private void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls, and the finalizer after a Dispose, into
            // no-ops; only an explicit Dispose detaches the message handler.
            if (_disposed)
                return;
            if (disposing == true)
            {
                Unload();
            }
            _disposed = true;
        }
        #endregion
        #endregion
    }

}
