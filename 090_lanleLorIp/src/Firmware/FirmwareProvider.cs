using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using lanleLor.Base.Events;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Base.Updates;
using lanleLor.Base.ViewModels;
using lanleLor.Configuration;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.ViewModels.FirmwareUpdate;
using lanleLor.Utils;
using Microsoft.Practices.Prism.Events;

namespace lanleLor.Ip.Firmware
{
    /// <summary>
    /// Finds the firmware files: the local ones (in the local firmware directory, recognized by the
    /// firmware finders) and the ones the firmware server lists in its firmware list
    /// (FirmwareUpdateSourceLocation + Firmwares.xml). A listed firmware is UpToDate when its file is
    /// in the local directory, Update when only other firmware of its device type is, else New.
    /// Downloads the chosen ones into the local directory.
    /// </summary>
    public class FirmwareProvider : NotifyPropertyChanged, IFirmwareProvider
    {
        public const string FirmwareListFileName = "Firmwares.xml";

        private readonly IFirmwareListLoader _firmwareListLoader;
        private readonly IFirmwareFinderManager _firmwareFinderManager;
        private readonly IIgnoredFirmwaresManager _ignoredFirmwaresManager;
        private readonly ISettingsManager _settingsManager;
        private readonly IBranding _branding;
        private readonly IEventAggregator _eventAggregator;
        private IEnumerable<IFirmware> _availableFirmwares = Enumerable.Empty<IFirmware>();
        private ConnectionStatus _status;

        public FirmwareProvider(IFirmwareListLoader firmwareListLoader, IFirmwareFinderManager firmwareFinderManager,
            IIgnoredFirmwaresManager ignoredFirmwaresManager, ISettingsManager settingsManager, IBranding branding, IEventAggregator eventAggregator)
        {
            _firmwareListLoader = firmwareListLoader;
            _firmwareFinderManager = firmwareFinderManager;
            _ignoredFirmwaresManager = ignoredFirmwaresManager;
            _settingsManager = settingsManager;
            _branding = branding;
            _eventAggregator = eventAggregator;
        }

        public event EventHandler FirmwaresAvailableChanged;
        public event EventHandler IgnoredFirmwaresChanged;
        public event EventHandler FirmwaresSelectedForDownloadChanged;

        public IEnumerable<IFirmware> AvailableFirmwares
        {
            get => _availableFirmwares;
            private set { _availableFirmwares = value; OnPropertyChanged(); }
        }

        public ConnectionStatus Status
        {
            get => _status;
            private set { _status = value; OnPropertyChanged(); }
        }

        public bool NewFirmwaresAvailable => AvailableFirmwares.Any(f => f.FirmwareState != AssemblyState.UpToDate);

        public bool NewNotIgnoredFirmwaresAvailable => AvailableFirmwares.Any(f => f.FirmwareState != AssemblyState.UpToDate && !f.Ignore);

        /// <summary>The firmware server of the brand, or the general one.</summary>
        public string SourceLocation
        {
            get
            {
                switch (_branding.CurrentBranding)
                {
                    case BrandingMode.DRAVEVIO: return _settingsManager.GetValue<string>(SettingsConsts.FirmwareUpdateSourceLocationDRAVEVIOKey);
                    case BrandingMode.MELMENEX: return _settingsManager.GetValue<string>(SettingsConsts.FirmwareUpdateSourceLocationMELMENEXKey);
                    case BrandingMode.Zalriza: return _settingsManager.GetValue<string>(SettingsConsts.FirmwareUpdateSourceLocationZalrizaKey);
                    case BrandingMode.Quasario: return _settingsManager.GetValue<string>(SettingsConsts.FirmwareUpdateSourceLocationQuasarioKey);
                    default: return _settingsManager.GetValue<string>(SettingsConsts.FirmwareUpdateSourceLocationKey);
                }
            }
        }

        public Task<IEnumerable<IFirmware>> GetLocalList()
        {
            return Task.Run(() =>
            {
                var directory = _ignoredFirmwaresManager.LocalFirmwareDirectory;
                if (!Directory.Exists(directory))
                    return Enumerable.Empty<IFirmware>();
                var files = Directory.GetFiles(directory).Select(Path.GetFileName).ToArray();
                var found = new List<IFirmware>();
                foreach (var finder in _firmwareFinderManager.GetAllFirmwareFinders())
                {
                    try
                    {
                        found.AddRange(finder.FindFirmwares(files, directory));
                    }
                    catch (Exception ex)
                    {
                        Logger.GetLogger().LogError(ex, $"Failed to look for {finder.DeviceType} firmware in {directory}: {ex.Message}");
                    }
                }
                return (IEnumerable<IFirmware>)found;
            });
        }

        public async Task Reload()
        {
            var listed = new List<IFirmware>();
            try
            {
                using (var client = new WebClient())
                {
                    var list = await client.DownloadDataTaskAsync(new Uri(new Uri(SourceLocation), FirmwareListFileName));
                    listed.AddRange(_firmwareListLoader.ParseFirmwares(new MemoryStream(list)));
                }
                Status = ConnectionStatus.Connected;
            }
            catch (UriFormatException ex)
            {
                Logger.GetLogger().LogError(ex, $"Firmware server address {SourceLocation} is incorrect.");
                Status = ConnectionStatus.ServerUriIncorrect;
            }
            catch (WebException ex)
            {
                Logger.GetLogger().LogError(ex, $"Failed to read the firmware list from {SourceLocation}: {ex.Message}");
                Status = ex.Status == WebExceptionStatus.NameResolutionFailure ? ConnectionStatus.InternetNotAvailable : ConnectionStatus.ServerNotAvailable;
            }

            var local = (await GetLocalList()).ToList();
            var ignored = _ignoredFirmwaresManager.GetIgnoredFirmwares().ToList();
            foreach (var firmware in listed)
            {
                firmware.FirmwareState = local.Any(l => l.FileName == firmware.FileName) ? AssemblyState.UpToDate
                    : local.Any(l => l.DesignatedDeviceType == firmware.DesignatedDeviceType) ? AssemblyState.Update : AssemblyState.New;
                firmware.Ignore = firmware.FirmwareState != AssemblyState.UpToDate && ignored.Contains(firmware.FileName);
                firmware.PropertyChanged += FirmwarePropertyChanged;
            }
            AvailableFirmwares = listed.Concat(local.Where(l => listed.All(f => f.FileName != l.FileName))).ToList();
            FirmwaresAvailableChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Downloads the firmwares into the local directory, showing their progress over the screen.</summary>
        public void Download(IEnumerable<IFirmware> firmwares)
        {
            var directory = _ignoredFirmwaresManager.LocalFirmwareDirectory;
            Directory.CreateDirectory(directory);
            var progress = new FirmwareDownloadProgressViewModel(_eventAggregator);
            foreach (var firmware in firmwares)
            {
                var uri = string.IsNullOrEmpty(firmware.Uri) ? new Uri(new Uri(SourceLocation), firmware.FileName) : new Uri(firmware.Uri);
                progress.AddFirmwareToDownload(new FirmwareDownloadJob(firmware.FileName, uri, Path.Combine(directory, firmware.FileName), firmware.Size));
            }
            _eventAggregator.GetEvent<BusyIndicatorViewModelEvent>().Publish(progress);
            progress.Start();
        }

        private void FirmwarePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var firmware = (IFirmware)sender;
            if (e.PropertyName == nameof(IFirmware.Ignore))
            {
                _ignoredFirmwaresManager.OnIgnoreFlageOfFirmwareChanged(firmware, firmware.Ignore);
                IgnoredFirmwaresChanged?.Invoke(this, EventArgs.Empty);
            }
            else if (e.PropertyName == nameof(IFirmware.SelectedForDownload))
            {
                FirmwaresSelectedForDownloadChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
