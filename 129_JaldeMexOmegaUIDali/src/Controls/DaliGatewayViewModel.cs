/*
 * Drives a lighting gateway's setup screen. Its commands scan the lighting line for fixtures, read
 * device settings and states, write settings back, and cancel a running settings read. Each
 * command calls StartWork, gets a helper keyed by Address, configures its interface, and then
 * loops over the object indexes that GetObjectIndexes returns for the current model, one per
 * channel; it always ends in StopWork. A read fills Channels through UpdateDeviceConfiguration,
 * which places each device in its matching group or in the channel's unassigned list. Refresh
 * builds each channel's groups from the bus device's functions, and progress, busy state and
 * command availability reach the view through bound properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Cyteza.Falcon.ApplicationLayer;
using NLog;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.UI.Dali.Resources;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.UI.Dali.Cyteza;

namespace JaldeMex.Omega.UI.Dali.Controls
{
    public class DaliGatewayViewModel : NotifyPropertyChangedBase
    {
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        private string currentWork;
        private bool isBusy;
        /// <summary>
        /// Set only after a full read of device settings has finished, and never set back to false.
        /// Until it is set, the upload command stays disabled.
        /// </summary>
        private bool configurationValid;
        private ICommand newInstallationCommand;
        private ICommand postInstallationCommand;
        private ICommand downloadConfigurationCommand;
        private ICommand uploadConfigurationCommand;
        private ICommand cancelCommand;
        private ImageSource icon;
        private string model;
        private string parentName;
        private string name;
        private bool isConfigured;
        /// <summary>
        /// The first bar shows how many fixtures a scan has found and the second shows a
        /// percentage. Both start collapsed, and StopWork collapses them again.
        /// </summary>
        private Visibility progressBar1Visibility = Visibility.Collapsed;
        private Visibility progressBar2Visibility = Visibility.Collapsed;

        /// <summary>
        /// Resolved once in the constructor; it hands out the helper for this gateway's Address.
        /// </summary>
        private IDaliCytezaHelperManager daliCytezaHelperManager;
        private IDialogService dialogService;
        private int progressBarValue;
        /// <summary>
        /// Fixtures found so far across all scanned channels: the totals of finished channels plus
        /// the count the current channel reports.
        /// </summary>
        private int progressBarDevicesFound;
        private string progressBarDescription;
        /// <summary>
        /// Exists only while a download runs. It is created at the start of the download and
        /// disposed and nulled in its finally block, so CancelCommandExecute has a source to cancel
        /// only during that time.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private bool cancelIsVisible;

        #region Commands

        /// <summary>
        /// Each command is built on first access and cached, so bindings always get the same
        /// instance. The new installation, post installation, download and upload commands are
        /// disabled while IsBusy is set; upload also needs configurationValid.
        /// </summary>
        public ICommand NewInstallationCommand => newInstallationCommand ??= new DelegateCommand(NewInstallationCommandExecute, NewInstallationCommandCanExecute);

        public ICommand PostInstallationCommand => postInstallationCommand ??= new DelegateCommand(PostInstallationCommandExecute, PostInstallationCommandCanExecute);

        public ICommand DownloadConfigurationCommand => downloadConfigurationCommand ??= new DelegateCommand(DownloadConfigurationCommandExecute, DownloadConfigurationCommandCanExecute);

        public ICommand UploadConfigurationCommand => uploadConfigurationCommand ??= new DelegateCommand(UploadConfigurationCommandExecute, UploadConfigurationCommandCanExecute);

        public ICommand CancelCommand => cancelCommand ??= new DelegateCommand(CancelCommandExecute, CancelCommandCanExecute);

        #endregion

        #region Properties

        public string CurrentWork
        {
            get { return this.currentWork; }
            set
            {
                if (this.currentWork != value)
                {
                    this.currentWork = value;
                    this.OnPropertyChanged("CurrentWork");
                }
            }
        }

        public bool IsBusy
        {
            get { return this.isBusy; }
            set
            {
                if (this.isBusy != value)
                {
                    this.isBusy = value;
                    this.OnPropertyChanged("IsBusy");
                }
            }
        }

        /// <summary>
        /// Supplies the functions that GetDaliGroups turns into groups.
        /// </summary>
        public BusDevice BusDevice { get; set; }

        public int Id { get; set; }

        public bool IsConfigured
        {
            get => isConfigured;
            set
            {
                if (isConfigured != value)
                {
                    isConfigured = value;
                    OnPropertyChanged(nameof(IsConfigured));
                }
            }
        }

        public CatalogProduct DeviceModel { get; set; }

        public ImageSource Icon
        {
            get { return icon; }
            set
            {
                if (icon != value)
                {
                    icon = value;
                    OnPropertyChanged(nameof(Icon));
                }
            }
        }

        public string Model
        {
            get => model;
            set
            {
                if (model != value)
                {
                    model = value;
                    OnPropertyChanged(nameof(Model));
                }
            }
        }

        public string ParentName
        {
            get => parentName;
            set
            {
                if (parentName != value)
                {
                    parentName = value;
                    OnPropertyChanged(nameof(ParentName));
                }
            }
        }

        public string Name
        {
            get => name;
            set
            {
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        /// <summary>
        /// Set only in the constructor; it selects the helper used for every bus operation of this
        /// gateway.
        /// </summary>
        public string Address { get;  }

        public int ProgressBarValue
        {
            get { return progressBarValue; }
            set
            {
                if (progressBarValue != value)
                {
                    progressBarValue = value;
                    OnPropertyChanged(nameof(ProgressBarValue));
                }
            }
        }

        public int ProgressBarDevicesFound
        {
            get { return progressBarDevicesFound; }
            set
            {
                if (progressBarDevicesFound != value)
                {
                    progressBarDevicesFound = value;
                    OnPropertyChanged(nameof(ProgressBarDevicesFound));
                }
            }
        }

        public string ProgressBarDescription
        {
            get { return progressBarDescription; }
            set
            {
                if (progressBarDescription != value)
                {
                    progressBarDescription = value;
                    OnPropertyChanged(nameof(ProgressBarDescription));
                }
            }
        }

        public Visibility ProgressBar1Visibility
        {
            get { return progressBar1Visibility; }
            set
            {
                if (progressBar1Visibility != value)
                {
                    progressBar1Visibility = value;
                    OnPropertyChanged(nameof(ProgressBar1Visibility));
                }
            }
        }
        public Visibility ProgressBar2Visibility
        {
            get { return progressBar2Visibility; }
            set
            {
                if (progressBar2Visibility != value)
                {
                    progressBar2Visibility = value;
                    OnPropertyChanged(nameof(ProgressBar2Visibility));
                }
            }
        }
        public bool CancelIsVisible
        {
            get => cancelIsVisible;
            private set
            {
                if (cancelIsVisible != value)
                {
                    cancelIsVisible = value;
                    OnPropertyChanged(nameof(CancelIsVisible));
                }
            }
        }

        /// <summary>
        /// Computed on each read by flattening every channel's groups, so it reflects the current
        /// Channels but raises no change notification of its own.
        /// </summary>
        public IEnumerable<DaliGroupViewModel> DaliGatewayDeviceGroups =>
            Channels.SelectMany(ch => ch.DaliGatewayDeviceGroups);

        /// <summary>
        /// Starts empty and is filled either by GetDaliGroups or by a settings read through
        /// GetChannelOrCreateNew. This class only adds channels and never removes them.
        /// </summary>
        public ObservableCollection<DaliGatewayChannelViewModel> Channels { get; private set; }

        /// <summary>
        /// GetDaliGroups sets this to the first channel. As a plain property it raises no change
        /// notification.
        /// </summary>
        public DaliGatewayChannelViewModel SelectedChannel { get; set; }

        #endregion

        /// <summary>
        /// Resolves the dialog and helper services from the container and starts with no channels;
        /// channels appear only after Refresh or a settings read. The backing field is set
        /// directly, so the initial cancel state raises no notification.
        /// </summary>
        public DaliGatewayViewModel(BusDevice busDevice, string address)
        {
            dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;

            Address = address;
            daliCytezaHelperManager = DIHelper.GetRequiredService<IDaliCytezaHelperManager>() as IDaliCytezaHelperManager;

            this.BusDevice = busDevice;
            Channels = new ObservableCollection<DaliGatewayChannelViewModel>();
            SelectedChannel = null;
            this.cancelIsVisible = false;
        }

        /// <summary>
        /// Rebuilds the groups from the bus device's functions. A function becomes a group when its
        /// lowercased channel id matches the pattern. For example, "d2-group-5" has suffix "2" and
        /// goes to channel 2 with the second object index, while "group-3" has no suffix and goes
        /// to channel 1. A suffix other than 1 or 2 throws InvalidOperationException, and ids that
        /// do not match are ignored.
        /// </summary>
        private void GetDaliGroups()
        {
            var groups = new ObservableCollection<DaliGroupViewModel>();

            var functions = this.BusDevice.GetFunctions();
            var functionCounter = new Dictionary<int, int>();
            foreach (var function in functions)
            {
                Regex rgx = new Regex("^((d(?<index>[1-9]))-)*group-(?<number>[0-9]+)$");
                var regExResult = rgx.Match(function.Channel.Id.ToLower());
                if (regExResult.Success)
                {
                    // The object index comes from the model table, so an unknown or unset model
                    // throws DaliException here, and this method does not catch it.
                    var dependedIndexes = GetObjectIndexes(model);
                    byte dependedIndex = 0;
                    var functionNumber = int.Parse(regExResult.Groups["number"].Value);
                    var functionSuffix = regExResult.Groups["index"].Value;
                    int channelIndex;
                    switch (functionSuffix)
                    {
                        case "":
                        case "1":
                            channelIndex = 1;
                            dependedIndex = dependedIndexes[0];
                            break;
                        case "2":
                            channelIndex = 2;
                            dependedIndex = dependedIndexes[1];
                            break;
                        default:
                            throw new InvalidOperationException();
                    }

                    PowerDevice powerDevice = null;
                    // if this is a bus function, then we have to search for the powerdevice in order to retrieve the group name

                    if (function is BusFunction busFunction)
                    {
                        var panelConnector = busFunction.GetPanelConnectors();
                        if (panelConnector != null && panelConnector.Any() && panelConnector.First() != null)
                        {
                            var powerPanel = panelConnector.FirstOrDefault();
                            if (powerPanel != null)
                            {
                                powerDevice =
                                    powerPanel.GetPowerDevices(true).FirstOrDefault();
                                Console.WriteLine("powerDevice= " + powerDevice?.Name);
                                // If the first panel has no power device, or its power device is
                                // neither of the two group catalog entries, or has no panel, the
                                // function is skipped entirely: no group is created and the
                                // channel counter does not advance.
                                if ((powerDevice?.CatalogEntry.Id != "power.dali-rgb-group") && (powerDevice?.CatalogEntry.Id != "power.dali-group"))
                                    continue;

                                Console.WriteLine($"Panel == null ? {powerDevice.Panel == null}");
                                if (powerDevice.Panel == null)
                                    continue;

                                Console.WriteLine("Panel.Name = " + powerDevice.Panel.Name);

                                _ = ((BusDevice)function.Device).CatalogProduct;
                            }
                        }
                    }

                    // Numbers groups from zero within each channel, in the order the functions are
                    // listed. For example, three channel-1 functions followed by one channel-2
                    // function get indexes 0, 1, 2 and 0.
                    if (!functionCounter.ContainsKey(channelIndex))
                    {
                        functionCounter[channelIndex] = 0;
                    }
                    // Each group gets its channel's object index as groupIndex and its position
                    // within the channel as index. Its power device stays null for functions that
                    // are not bus functions or that have no panel connector.
                    groups.Add(new DaliGroupViewModel(this, objectIndex: dependedIndex, groupIndex: functionCounter[channelIndex], groupName: function.Name, function.Channel.Id, powerDevice,channelIndex));
                    functionCounter[channelIndex]++;
                }
            }

            // Runs once per group, not once per channel, so a channel's UpdateGroups is called
            // several times, each time with that channel's full set of groups. A channel that does
            // not exist yet is created the first time one of its groups appears.
            foreach (int channelIndex in groups.Select(group => group.ChannelIndex))
            {
                var channel = Channels.FirstOrDefault(ch => ch.Index == channelIndex);
                if (channel == null)
                {
                    channel = new DaliGatewayChannelViewModel(this, channelIndex);
                    Channels.Add(channel);
                }

                channel.UpdateGroups(groups.Where(g => g.ChannelIndex == channelIndex));
            }

            // Picks the first channel in collection order, or null when no function qualified as a
            // group.
            SelectedChannel = Channels.FirstOrDefault();
        }

        /// <summary>
        /// Collects every device of the gateway, channel by channel: first the channel's unassigned
        /// devices, then the devices of each of its groups.
        /// </summary>
        public List<DaliDeviceViewModel> GetDevices()
        {
            var devices = new List<DaliDeviceViewModel>();

            foreach (var channel in Channels)
            {
                devices.AddRange(channel.DevicesToConnect);
                foreach (var group in channel.DaliGatewayDeviceGroups)
                {
                    devices.AddRange(group.DevicesConnected);
                }
            }

            return devices;
        }

        public void Refresh()
        {
            GetDaliGroups();
        }

        /// <summary>
        /// Stops blinking on all groups and devices. The skip check compares references and applies
        /// only to devices, so groups always stop; with the default null, every device stops too.
        /// </summary>
        public void StopBlinkingOfAllDevices(DaliDeviceViewModel deviceToSkip = null)
        {
            foreach (var channel in Channels)
            {
                foreach (var device in channel.DevicesToConnect)
                {
                    if (device != deviceToSkip)
                    {
                        device.StopBlinking();
                    }
                }

                foreach (var group in channel.DaliGatewayDeviceGroups)
                {
                    group.StopBlinking();
                    foreach (var device in group.DevicesConnected)
                    {
                        if (device != deviceToSkip)
                        {
                            device.StopBlinking();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the model name to the object indexes to address on the bus, one per channel. Most
        /// models give a single index; the last pair gives indexes 6 and 7, which become channels 1
        /// and 2. Any other model, including null, throws DaliException.
        /// </summary>
        private List<byte> GetObjectIndexes(string model)
        {
            switch (model)
            {
                case "MTN6725-0101":
                case "MEG6725-0101":
                case "MTN6725-0101v2":
                    return new List<byte> { 7 };

                case "MTN6725-0001":
                case "MEG6725-0001":
                    return new List<byte> { 6 };

                case "MTN6725-0003":
                case "MEG6725-0003":
                    return new List<byte> { 6 };

                case "MTN6725-0004":
                case "MEG6725-0004":
                    return new List<byte> { 6, 7 };

                default:
                    throw new DaliException($"Unsupported device model {model}!");
            }
        }

        #region NewInstallation 

        private bool NewInstallationCommandCanExecute() => !IsBusy;

        /// <summary>
        /// Declining the confirmation returns before StartWork, so nothing needs undoing. Otherwise
        /// the command scans each object index for fixtures, reads back their settings and states,
        /// and writes the configuration. Any failure goes through HandleException, and StopWork
        /// always runs.
        /// </summary>
        private async void NewInstallationCommandExecute()
        {
            var answer = dialogService.ShowDialog(Resources_Panel.txtNewInstallationConfirmation, true,
                Resources_Panel.txtNewInstallation, DialogServiceButtons.YesNo, DialogServiceIcon.Question);
            if (answer != UserInputResult.Yes)
                return;
            try
            {
                StartWork(Resources_Panel.txtNewInstallationInProgress);
                var daliCytezaHelper = daliCytezaHelperManager.GetOrCreateHelper(Address);
                daliCytezaHelper.ConfigureInterface();
                ProgressBar1Visibility = Visibility.Visible;
                ProgressBar2Visibility = Visibility.Hidden;
                var objectIndexes = GetObjectIndexes(model);

                var index = 0;
                var totalFound = 0;
                ProgressBarDescription = string.Format(Resources_Panel.txtChannelLookingForDevices, index + 1,
                    objectIndexes.Count);
                foreach (byte objectIndex in objectIndexes)
                {
                    // The callback shows the totals of earlier channels plus the count the current
                    // channel reports, and adds that count to the running total only when the
                    // channel reports done. For example, 5 found on channel 1 and then 3 reported
                    // on channel 2 shows 8. The description reads index when each callback runs,
                    // and because index is incremented only after the await, it shows the current
                    // channel.
                    await daliCytezaHelper.NewInstallationAsync(objectIndex, (done, found) =>
                    {
                        ProgressBarDevicesFound = totalFound + found;
                        ProgressBarDescription = string.Format(Resources_Panel.txtChannelLookingForDevices, index + 1,
                            objectIndexes.Count);
                        if (done)
                        {
                            totalFound += found;
                        }
                    });
                    index++;
                }

                // The read that follows a scan uses a token that is never cancelled, so it runs to
                // completion or failure.
                await UpdateDeviceConfiguration(daliCytezaHelper, objectIndexes, CancellationToken.None);
                // Marked valid only after the read succeeds, which enables upload; the
                // configuration is then written back.
                configurationValid = true;
                await InitializeGroupConfiguration(daliCytezaHelper, objectIndexes);
            }
            catch (Exception ex)
            {
                HandleException(ex, Resources_Panel.errNewInstallationProcess);
            }
            finally
            {
                StopWork();
            }
        }

        #endregion

        #region PostInstallation 

        private bool PostInstallationCommandCanExecute() => !IsBusy;

        /// <summary>
        /// Follows the same flow as the new installation, including progress counting and error
        /// handling, but scans with the post-installation call.
        /// </summary>
        private async void PostInstallationCommandExecute()
        {
            var answer = dialogService.ShowDialog(Resources_Panel.txtPostInstallationConfirmation, true,
                Resources_Panel.txtPostInstallation, DialogServiceButtons.YesNo, DialogServiceIcon.Question);
            if (answer != UserInputResult.Yes)
                return;
            try
            {
                StartWork(Resources_Panel.txtPostInstallationInProgress);
                var daliCytezaHelper = daliCytezaHelperManager.GetOrCreateHelper(Address);
                daliCytezaHelper.ConfigureInterface();
                ProgressBar1Visibility = Visibility.Visible;
                ProgressBar2Visibility = Visibility.Hidden;
                var objectIndexes = GetObjectIndexes(model);

                var index = 0;
                var totalFound = 0;
                ProgressBarDescription = string.Format(Resources_Panel.txtChannelLookingForDevices, index + 1,
                    objectIndexes.Count);
                foreach (byte objectIndex in objectIndexes)
                {
                    await daliCytezaHelper.PostInstallationAsync(objectIndex, (done, found) =>
                    {
                        ProgressBarDevicesFound = totalFound + found;
                        ProgressBarDescription = string.Format(Resources_Panel.txtChannelLookingForDevices,
                            index + 1, objectIndexes.Count);
                        if (done)
                        {
                            totalFound += found;
                        }
                    });
                    index++;
                }

                await UpdateDeviceConfiguration(daliCytezaHelper, objectIndexes, CancellationToken.None);
                configurationValid = true;
                await InitializeGroupConfiguration(daliCytezaHelper, objectIndexes);
            }
            catch (Exception ex)
            {
                HandleException(ex, Resources_Panel.errPostInstallationProcess);
            }
            finally
            {
                StopWork();
            }
        }

        #endregion

        #region DownloadConfiguration 

        private bool DownloadConfigurationCommandCanExecute() => !IsBusy;

        /// <summary>
        /// Reads the settings and states of all devices without scanning. It is the only command
        /// that creates a cancellation source and shows the cancel button, so only this read can be
        /// stopped.
        /// </summary>
        private async void DownloadConfigurationCommandExecute()
        {
            try
            {

                StartWork(Resources_Panel.txtConfigurationDownloadInProgress);



                cancellationTokenSource = new CancellationTokenSource();
                CancelIsVisible = true;

                var daliCytezaHelper = daliCytezaHelperManager.GetOrCreateHelper(Address);
                daliCytezaHelper.ConfigureInterface();

                var objectIndexes = GetObjectIndexes(model);

                await UpdateDeviceConfiguration(daliCytezaHelper, objectIndexes, cancellationTokenSource.Token);
                configurationValid = true;
            }
            catch (Exception ex)
            {
                HandleException(ex, Resources_Panel.errDownloadingDeviceConfiguration);
            }
            finally
            {
                CancelIsVisible = false;
                // Disposing and nulling the source here leaves CancelCommandExecute nothing to
                // cancel once the download has ended.
                cancellationTokenSource.Dispose();
                cancellationTokenSource = null;
                
                StopWork();
            }
        }

        #endregion

        #region Cancel 

        /// <summary>
        /// Enabled whenever work runs, but the null-conditional call makes it do nothing outside a
        /// download.
        /// </summary>
        private bool CancelCommandCanExecute() => IsBusy;

        private void CancelCommandExecute()
        {
            cancellationTokenSource?.Cancel();

        }

        #endregion

        #region UploadConfiguration 

        /// <summary>
        /// Requires that a settings read has finished at least once.
        /// </summary>
        private bool UploadConfigurationCommandCanExecute() => !IsBusy && configurationValid;

        /// <summary>
        /// Passes this view model to the helper once for each object index, writing settings
        /// channel by channel while the percentage bar shows progress.
        /// </summary>
        private async void UploadConfigurationCommandExecute()
        {
            try
            {
                StartWork(Resources_Panel.txtConfigurationUploadInProgress);
                var daliCytezaHelper = daliCytezaHelperManager.GetOrCreateHelper(Address);
                daliCytezaHelper.ConfigureInterface();
                ProgressBar2Visibility = Visibility.Visible;
                var objectIndexes = GetObjectIndexes(model);

                var index = 0;
                foreach (byte objectIndex in objectIndexes)
                {
                    await daliCytezaHelper.SetDeviceConfigurationAsync(this, objectIndex, progress =>
                    {
                        // The description shows only the channel number; index is read when the
                        // callback runs.
                        ProgressBarDescription = string.Format(Resources_Panel.txtChannelSettingDeviceConfiguration,
                            index + 1);
                        ProgressBarValue = progress.Percentage;
                    });
                    index++;
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, Resources_Panel.errUploadingDeviceConfiguration);
            }
            finally
            {
                StopWork();
            }
        }

        #endregion

        /// <summary>
        /// A cancellation ends silently, and the caller's finally block still resets the screen. A
        /// DaliException is shown to the user as the operation's message and the exception's text
        /// joined by a newline, with the inner exception's message, if any, as the dialog's check
        /// box text. Any other exception is logged and thrown again, so it leaves the async void
        /// command handler.
        /// </summary>
        private void HandleException(Exception ex, string message)
        {
            if (ex is OperationCanceledException)
            {
                return;
            }
            if (ex is DaliException)
            {
                string errorMessage =
                    string.Format(message + "\n" + ex.Message);

                dialogService.ShowDialog(errorMessage, true, Resources_Panel.errTitleError, DialogServiceButtons.OK, DialogServiceIcon.Error, checkBoxText: ex.InnerException?.Message);
                return;
            }
            logger.Info(String.Format("#6{0}",ex.ToString()));
            ExceptionDispatchInfo.Capture(ex).Throw();
        }

        /// <summary>
        /// Reads settings and then states for each object index, then rebuilds every channel's
        /// device lists. The bar is split in halves: settings progress 80 shows 40, and state
        /// progress 80 shows 90. Devices are assigned only after all reads succeed, so a failure or
        /// cancellation leaves the previous lists untouched.
        /// </summary>
        private async Task UpdateDeviceConfiguration(DaliCytezaHelper daliCytezaHelper, List<byte> objectIndexes, CancellationToken cancellationToken)
        {
            ProgressBar1Visibility = Visibility.Hidden;
            ProgressBar2Visibility = Visibility.Visible;

            var index = 0;
            var allDevices = new Dictionary<int, List<DaliDeviceViewModel>>();
            foreach (byte objectIndex in objectIndexes)
            {
                var channelDevices = await daliCytezaHelper.GetDeviceConfigurationAsync(objectIndex, this, cancellationToken, progress =>
                {
                    ProgressBarDescription =
                        string.Format(Resources_Panel.txtChannelGettingDeviceConfiguration, index + 1, objectIndexes.Count);
                    ProgressBarValue = progress / 2;
                });
                allDevices[objectIndex] = channelDevices;
                await daliCytezaHelper.GetDevicesStateAsync(objectIndex, channelDevices, cancellationToken, progress =>
                {
                    ProgressBarDescription =
                        string.Format(Resources_Panel.txtChannelGettingDevicesState, index + 1, objectIndexes.Count);
                    ProgressBarValue = 50 + progress.Percentage / 2;
                });
                index++;
            }

            // Channels are numbered by position in the enumeration of the read results, not by
            // object index. With indexes 6 and 7, object 6 fills channel 1 and object 7 fills
            // channel 2, the same numbering GetDaliGroups uses.
            index = 0;
            // Existing devices are cleared first so that a repeated read does not add duplicates.
            ClearDevices();
            foreach (int objectIndex in allDevices.Keys)
            {
                var channel = GetChannelOrCreateNew(index + 1);
                DoDeviceConfigurationUpdate(allDevices[objectIndex], channel);
                index++;
            }
        }

        /// <summary>
        /// Places each device in the group on this channel whose Id equals its DeviceGroup and
        /// records that collection as its Container. Devices with no group, or whose group is not
        /// on this channel, go to the unassigned list. A null list changes nothing.
        /// </summary>
        private void DoDeviceConfigurationUpdate(List<DaliDeviceViewModel> devices, DaliGatewayChannelViewModel channel)
        {
            if (devices == null)
                return;

            foreach (var device in devices)
            {
                if (device.DeviceGroup.HasValue)
                {
                    var deviceConfiguration = channel.DaliGatewayDeviceGroups.FirstOrDefault(g => g.Id == device.DeviceGroup);
                    if (deviceConfiguration != null)
                    {
                        deviceConfiguration.DevicesConnected.Add(device);
                        device.Container = deviceConfiguration.DevicesConnected;
                        continue;
                    }
                }
                channel.DevicesToConnect.Add(device);
                device.Container = channel.DevicesToConnect;
            }
        }

        /// <summary>
        /// Writes settings back after a scan. It switches the headline text to the upload message
        /// and resets the bar, which then runs from 0 to 100 for each channel.
        /// </summary>
        private async Task InitializeGroupConfiguration(DaliCytezaHelper daliCytezaHelper, List<byte> objectIndexes)
        {
            CurrentWork = Resources_Panel.txtConfigurationUploadInProgress;
            ProgressBarValue = 0;
            ProgressBar1Visibility = Visibility.Hidden;
            ProgressBar2Visibility = Visibility.Visible;

            var index = 0;
            foreach (byte objectIndex in objectIndexes)
            {

                await daliCytezaHelper.SetDeviceConfigurationAsync(this, objectIndex, progress =>
                {
                    ProgressBarDescription = string.Format(Resources_Panel.txtChannelSettingDeviceConfiguration,
                        index + 1);
                    ProgressBarValue = progress.Percentage;
                });
                index++;
            }
        }

        private void ClearDevices()
        {
            foreach (var channel in Channels)
            {
                channel.ClearDevices();
            }
        }

        /// <summary>
        /// Marks the view busy, which disables the main commands and enables cancel, and resets the
        /// bar and its text.
        /// </summary>
        private void StartWork(string currentWork)
        {
            CurrentWork = currentWork;
            IsBusy = true;
            ProgressBarValue = 0;
            ProgressBarDescription = string.Empty;
        }

        /// <summary>
        /// Clears the busy state and hides both bars. InvalidateRequerySuggested makes WPF query
        /// CanExecute again, so the buttons update now rather than on the next input.
        /// </summary>
        private void StopWork()
        {
            CurrentWork = string.Empty;
            IsBusy = false;
            ProgressBarDescription = string.Empty;
            ProgressBar1Visibility = Visibility.Collapsed;
            ProgressBar2Visibility = Visibility.Collapsed;
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// Finds the channel with the given one-based index or appends a new one, so channels
        /// created here and those created by GetDaliGroups share the same entries.
        /// </summary>
        private DaliGatewayChannelViewModel GetChannelOrCreateNew(int channelIndex)
        {
            var channel = Channels.FirstOrDefault(ch => ch.Index == channelIndex);
            if (channel == null)
            {
                channel = new DaliGatewayChannelViewModel(this, channelIndex);
                Channels.Add(channel);
            }

            return channel;
        }
    }
}
