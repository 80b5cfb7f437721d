/*
 * Drives the application's self-update as a state machine exposed to the UI through
 * property-change notifications and a command. Initialize either reuses an update archive already
 * on disk or asks the server for its update description. Each later GoToNextState call advances
 * State: found updates are downloaded, the archive's checksum is checked against the server's, the
 * archive is unpacked into the temporary directory, and finally a standalone updater is started
 * and the application shuts down. Network failures map to ConnectionFailed,
 * DidNotFoundUpdatesOnServer or Error, and a failed checksum discards the files and starts over
 * from the description.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Base.Updates;
using lanleLor.Base.ViewModels;
using lanleLor.Update.Interfaces;
using lanleLor.Update.UpdateDownloaders;
using lanleLor.Version;
using Ionic.Zip;

namespace lanleLor.Update
{
    public class UpdateManager : ViewModelBase, IUpdateManager
    {
        private readonly Logger _log = Logger.GetLogger();

        private readonly ILocalAssemblyProvider _localAssemblyProvider;

        private readonly UpdateUtils _updateUtils;

        private readonly IUpdateDownloader _updateDownloader;

        private bool _updating;

        public bool Updating
        {
            get
            {
                return _updating;
            }
            private set
            {
                _updating = value;
                OnPropertyChanged("Updating");
            }
        }

        private readonly StandaloneUpdateRunner _standaloneUpdater;

        private readonly UpdateValidator _updateValidator;

        private UpdateManagerState _updateManagerState = UpdateManagerState.Initial;

        /// <summary>
        /// The update archive currently held open; set when a download finishes or when an archive
        /// already on disk is reused, and disposed after extraction.
        /// </summary>
        private ZipFile _updateZipFile;

        public IUpdateConfiguration UpdateConfiguration { get; set; }

        /// <summary>
        /// Set to the whole server description once a newer application version is found; stays
        /// null otherwise.
        /// </summary>
        public IUpdateDescription AssembliesToBeUpdated { get; private set; }

        public IUpdateDescription ServerAssembliesDescription { get; private set; }

        public List<IAssemblyDescription> AssembliesToDownload { get; set; }

        public List<CultureDescription> CulturesToDownload { get; set; }

        /// <summary>
        /// True while no newer update has been found, since AssembliesToBeUpdated is then null;
        /// once it is set, the result depends on whether its core list is empty.
        /// </summary>
        public bool IsUpToDate
        {
            get
            {
                if (AssembliesToBeUpdated != null)
                {
                    return !AssembliesToBeUpdated.CoreAssembliesDescriptions.Any();
                }
                return true;
            }
        }

        public System.Version NewVersion { get; private set; } = new System.Version("0.0.0.0");

        public UpdateManagerState State
        {
            get
            {
                return _updateManagerState;
            }
            private set
            {
                _updateManagerState = value;
                OnPropertyChanged("State");
            }
        }

        public ICommand GoToNextStateCommand { get; }

        /// <summary>
        /// Receives download progress values while a download runs; may be left null.
        /// </summary>
        public IProgress<int> ProgressReport { get; set; }

        public UpdateManager(IUpdateConfiguration configuration, HttpBasedUpdateDownloader.Factory httpBasedUpdateDownloaderFactory, ILocalAssemblyProvider localAssemblyProvider, UpdateUtils updateUtils, StandaloneUpdateRunner updater, IBranding branding, UpdateValidator updateValidator)
        {
            UpdateConfiguration = configuration;
            _localAssemblyProvider = localAssemblyProvider;
            _updateUtils = updateUtils;
            // The provider gets the same configuration before any call is made to it.
            _localAssemblyProvider.Configuration = configuration;
            _standaloneUpdater = updater;
            // Development builds fetch updates over FTP; other builds use the HTTP downloader made
            // by the injected factory.
            if (lanleLor.Version.Version.IsDevelopmentVersion)
            {
                _updateDownloader = new FtpUpdateDownloader(configuration, branding);
            }
            else
            {
                _updateDownloader = httpBasedUpdateDownloaderFactory(UpdateConfiguration);
            }
            _updateValidator = updateValidator;
            // Clears what an earlier run left in the temporary directory; the archive in the
            // updater directory is kept for CheckIfUpdateIsAlreadyDownloaded.
            RemoveUpdateTempDirectory();
            // Each time the UI invokes the command, GoToNextState runs asynchronously.
            GoToNextStateCommand = new DelegateBasedCommand(async delegate
            {
                await GoToNextState();
            });
        }

        public async Task Initialize()
        {
            // Returns at once while work is under way or a result is already waiting, so calling
            // Initialize again does not restart the process.
            if (State == UpdateManagerState.Downloading || State == UpdateManagerState.Extracting || State == UpdateManagerState.Verifing || State == UpdateManagerState.DidNotFoundUpdatesOnServer)
            {
                return;
            }
            if (State == UpdateManagerState.FoundUpdatesToDownload)
            {
                return;
            }
            if (State == UpdateManagerState.Extracted)
            {
                return;
            }
            // An archive already on disk that is newer and passes the checksum skips the download:
            // the state jumps to Downloaded and the call below verifies and extracts it.
            if (await CheckIfUpdateIsAlreadyDownloaded())
            {
                State = UpdateManagerState.Downloaded;
            }
            await GoToNextState();
        }

        public List<CultureInfo> GetInstalledCultures()
        {
            return _localAssemblyProvider.GetInstalledCultures();
        }

        private async Task<bool> VerifyChecksum(ZipFile zipFile)
        {
            // The expected checksum is fetched from the server on each check, so a check also
            // needs the network.
            string checksum = await _updateDownloader.GetZipChecksumAsync(null);
            return _updateValidator.ValidateChecksum(zipFile, checksum);
        }

        private async Task GoToNextState()
        {
            try
            {
                // These states all restart from the server description. InitializeDescriptions is
                // not awaited, so this call returns before the server answers and the outcome
                // appears only as a later State change.
                if (State == UpdateManagerState.Initial || State == UpdateManagerState.ConnectionFailed || State == UpdateManagerState.Initialized || State == UpdateManagerState.DidNotFoundUpdatesOnServer)
                {
                    InitializeDescriptions();
                    return;
                }
                if (State == UpdateManagerState.Initialized)
                {
                    return;
                }
                // From here one call can run several stages in turn, because each block sets the
                // state that the next condition checks; a found update is downloaded, verified and
                // extracted in a single call, ending at Extracted.
                if (State == UpdateManagerState.FoundUpdatesToDownload)
                {
                    State = UpdateManagerState.Downloading;
                    var downloadedUpdate = await DownloadZipFileAsync();
                    _updateZipFile = downloadedUpdate;
                    State = UpdateManagerState.Downloaded;
                }
                if (State == UpdateManagerState.Downloaded)
                {
                    State = UpdateManagerState.Verifing;
                    // On a bad checksum both update directories are removed and the state goes
                    // back to Initial; the recursive call then fetches the description again
                    // rather than downloading at once.
                    if (!(await VerifyChecksum(_updateZipFile)))
                    {
                        _log.LogError("Invalid checksum of downloaded update package.");
                        try
                        {
                            RemoteUpdateFilesDirectory();
                            RemoveUpdateTempDirectory();
                            State = UpdateManagerState.Initial;
                            await GoToNextState();
                        }
                        catch (Exception ex)
                        {
                            _log.LogError(ex, "Failed to cleanup updater directory. Reason: " + ex.Message);
                            State = UpdateManagerState.Error;
                        }
                        return;
                    }
                }
                // Reached right after a successful verification, since the state is still
                // Verifing; extraction errors end in Error, and the archive is disposed either
                // way.
                if (State == UpdateManagerState.Verifing)
                {
                    State = UpdateManagerState.Extracting;
                    try
                    {
                        string unpackLocation = await UnpackAsync(_updateZipFile);
                        _log.LogInfo("Update package extracted to " + unpackLocation);
                        _updateZipFile?.Dispose();
                        State = UpdateManagerState.Extracted;
                    }
                    catch (Exception ex)
                    {
                        _log.LogError(ex, "Failed to prepare update. Reason: " + ex.Message);
                        State = UpdateManagerState.Error;
                        _updateZipFile?.Dispose();
                    }
                }
                else
                {
                    // Only Extracted continues here, so starting the updater needs a further call
                    // after extraction.
                    if (State != UpdateManagerState.Extracted)
                    {
                        return;
                    }
                    // Files are prepared before the standalone updater starts; it gets the
                    // temporary, updater and destination paths, the current binaries path, this
                    // process id and the fixed version string, and the application shuts down only
                    // if starting it did not throw.
                    _updateUtils.PrepareFilesUpdate();
                    try
                    {
                        _standaloneUpdater.Run(UpdateConfiguration.UpdateTempDirectoryAbsolutePath, UpdateConfiguration.UpdaterDirectoryAbsolutePath, UpdateConfiguration.DestinationLocation, UpdateConfiguration.BinariesCurrentAbsolutePath, Process.GetCurrentProcess().Id, "1.9.56.0");
                    }
                    catch (Exception ex)
                    {
                        // Listeners are told of the failure and the application keeps running.
                        this.UpdateFailedEvent?.Invoke(this, EventArgs.Empty);
                        Logger.GetLogger().LogError(ex, "Update failed. Reason: " + ex.Message + ".");
                        return;
                    }
                    ShutdownApplication();
                }
            }
            catch (WebException ex)
            {
                // Web errors from the download or the checksum fetch set the state through the
                // shared mapping.
                SetUpdateStatusOnWebException(ex);
            }
        }

        public event EventHandler<EventArgs> UpdateFailedEvent;

        /// <summary>
        /// Ends the tool so that the standalone updater can replace its files. Kept apart so that
        /// only this step needs WPF to be loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShutdownApplication()
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Removes the updater directory, which holds the downloaded archive; an empty configured
        /// path is skipped.
        /// </summary>
        private void RemoteUpdateFilesDirectory()
        {
            if (!string.IsNullOrEmpty(UpdateConfiguration.UpdaterDirectoryAbsolutePath))
            {
                UpdateUtils.RemoveDirectory(UpdateConfiguration.UpdaterDirectoryAbsolutePath);
            }
        }

        private void RemoveUpdateTempDirectory()
        {
            if (!string.IsNullOrEmpty(UpdateConfiguration.UpdateTempDirectoryAbsolutePath))
            {
                UpdateUtils.RemoveDirectory(UpdateConfiguration.UpdateTempDirectoryAbsolutePath);
            }
        }

        private void SetUpdateStatusOnWebException(WebException ex)
        {
            // Connection, name-resolution and timeout failures become ConnectionFailed; an HTTP
            // 404 or an FTP file-unavailable reply means the server has no update description; any
            // other web error becomes Error.
            if (ex.Status == WebExceptionStatus.ConnectFailure || ex.Status == WebExceptionStatus.NameResolutionFailure)
            {
                _log.LogError(ex, "Failed to connect to Internet ({0})", ex.Message);
                State = UpdateManagerState.ConnectionFailed;
                return;
            }
            if (ex.Status == WebExceptionStatus.Timeout)
            {
                _log.LogError(ex, "Failed to connect to server ({0})", ex.Message);
                State = UpdateManagerState.ConnectionFailed;
                return;
            }
            if (ex.Status == WebExceptionStatus.ProtocolError && ex.Response is HttpWebResponse && (ex.Response as HttpWebResponse).StatusCode == HttpStatusCode.NotFound)
            {
                _log.LogError(ex, "Not found update description file on server");
                State = UpdateManagerState.DidNotFoundUpdatesOnServer;
            }
            else if (ex.Response is FtpWebResponse && (ex.Response as FtpWebResponse).StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
            {
                _log.LogError(ex, "Not found update description file on server");
                State = UpdateManagerState.DidNotFoundUpdatesOnServer;
            }
            else
            {
                State = UpdateManagerState.Error;
            }
        }

        private async void InitializeDescriptions()
        {
            try
            {
                ServerAssembliesDescription = await _updateDownloader.GetUpdateDescriptionAsync(null);
                // The update is judged by the entry named Application.exe among the server's core
                // assemblies; without it the description counts as corrupted.
                IAssemblyDescription applicationAssemblyDescription = ServerAssembliesDescription.CoreAssembliesDescriptions.FirstOrDefault((IAssemblyDescription a) => a.File == "Application.exe");
                if (applicationAssemblyDescription == null)
                {
                    Logger.GetLogger().LogError("Update is corrupted");
                    State = UpdateManagerState.Error;
                }
                else if (applicationAssemblyDescription.Version > new System.Version("1.9.56.0"))
                {
                    NewVersion = applicationAssemblyDescription.Version;
                    AssembliesToBeUpdated = ServerAssembliesDescription;
                    State = UpdateManagerState.FoundUpdatesToDownload;
                }
                else
                {
                    State = UpdateManagerState.Initialized;
                }
            }
            catch (WebException ex)
            {
                SetUpdateStatusOnWebException(ex);
            }
            catch (UriFormatException ex)
            {
                _log.LogError(ex, "Incorrect server path ({0})", ex.Message);
                // ConnectionFailed lets the next GoToNextState call try the description again.
                State = UpdateManagerState.ConnectionFailed;
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Failed to initialize update manager ({0})", ex.Message);
                State = UpdateManagerState.Error;
            }
        }

        private async Task<ZipFile> DownloadZipFileAsync()
        {
            try
            {
                // The progress handler is attached only for this download and detached in finally
                // even on failure, so repeated downloads do not stack handlers.
                _updateDownloader.DownloadProgressChanged += DownloadProgressChangedHandler;
                return await _updateDownloader.DownloadZipUpdateFileAsync(null);
            }
            finally
            {
                _updateDownloader.DownloadProgressChanged -= DownloadProgressChangedHandler;
            }
        }

        private async Task<bool> CheckIfUpdateIsAlreadyDownloaded()
        {
            string tempVersionFileName = string.Empty;
            // A reusable archive is looked for in the updater directory; only its version DLL is
            // extracted, into the temporary directory, to read its file version.
            string potentialUpdate = Path.Combine(UpdateConfiguration.UpdaterDirectoryAbsolutePath, "lanleLor.zip");
            try
            {
                tempVersionFileName = Path.Combine(UpdateConfiguration.UpdateTempDirectoryAbsolutePath, "Tool.Version.dll");
                if (File.Exists(potentialUpdate))
                {
                    _log.LogInfo("Update is already downloaded");
                    _updateZipFile = new ZipFile(potentialUpdate);
                    _updateZipFile.Entries.FirstOrDefault((ZipEntry e) => e.FileName == "Tool.Version.dll").Extract(UpdateConfiguration.UpdateTempDirectoryAbsolutePath, ExtractExistingFileAction.OverwriteSilently);
                    bool alreadyDownloaded = System.Version.Parse(FileVersionInfo.GetVersionInfo(tempVersionFileName).FileVersion) > System.Version.Parse("1.9.56.0");
                    if (alreadyDownloaded)
                    {
                        alreadyDownloaded = await VerifyChecksum(_updateZipFile);
                    }
                    if (alreadyDownloaded)
                    {
                        return true;
                    }
                    _log.LogWarning("Deleting update file - it's corrupted or outdated.");
                    _updateZipFile?.Dispose();
                    File.Delete(potentialUpdate);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as an archive without the version DLL, also deletes the
                // archive and leads to false.
                _log.LogError("Failed to check if update is already downloaded. Message " + ex.Message);
                if (File.Exists(potentialUpdate))
                {
                    _log.LogWarning("Deleting update file - it's corrupted.");
                    _updateZipFile?.Dispose();
                    File.Delete(potentialUpdate);
                }
            }
            finally
            {
                try
                {
                    // The extracted DLL is removed in every case; a failed delete is only logged.
                    if (File.Exists(tempVersionFileName))
                    {
                        File.Delete(tempVersionFileName);
                    }
                }
                catch (Exception ex)
                {
                    _log.LogError("Failed to delete " + tempVersionFileName + ". Message: " + ex.Message);
                }
            }
            return false;
        }

        private Task<string> UnpackAsync(ZipFile downloadedZip)
        {
            // Earlier content of the temporary directory is deleted first; if that fails, the
            // error is logged and extraction still goes ahead.
            string extractionPath = UpdateConfiguration.UpdateTempDirectoryAbsolutePath;
            if (Directory.Exists(extractionPath))
            {
                try
                {
                    Directory.Delete(extractionPath, recursive: true);
                }
                catch (Exception ex)
                {
                    _log.LogError(ex, "Failed to delete " + extractionPath + ". Message: " + ex.Message);
                }
            }
            Directory.CreateDirectory(extractionPath);
            // Extraction runs on a thread-pool thread so the caller is not blocked; the returned
            // path is the one GoToNextState logs.
            return Task.Run(() =>
            {
                downloadedZip.ExtractAll(extractionPath);
                return extractionPath;
            });
        }

        private void DownloadProgressChangedHandler(object sender, int progress)
        {
            // Progress is forwarded only when a reporter has been set.
            ProgressReport?.Report(progress);
        }
    }
}
