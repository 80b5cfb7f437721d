/*
 * Drives the setup window through detecting, planning and applying the install bundle by reacting
 * to the bootstrapper engine's events and exposing state, progress and commands for data binding.
 * Refresh checks the Windows version and then starts detection. The detect handlers record
 * upgrade, downgrade and installed flags and build the package list, and DetectComplete either
 * waits for the user or calls Plan itself for unattended, repair, uninstall and update runs. Plan
 * leads to PlanComplete, which starts Apply, and the apply handlers report progress, errors and
 * completion. Engine callbacks are re-entered on the window's dispatcher before they touch state,
 * and every progress callback turns the Canceled flag into a Cancel result.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BA = Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Cyteza.Ets.Setup
{
    /// <summary>
    /// Holds the whole setup state machine in the State property; the commands' CanExecute lambdas,
    /// Title and InstallButtonVisible are all derived from it.
    /// </summary>
    public class InstallationViewModel : PropertyNotifyBase
    {
        /// <summary>
        /// Parent view model that supplies Model and CloseCommand; every engine call in this class
        /// goes through it.
        /// </summary>
        private readonly RootViewModel _root;
        /// <summary>
        /// Number of ResolveSource calls per package or container id during the current apply;
        /// ApplyBegin clears it so each apply starts with a fresh retry budget.
        /// </summary>
        private readonly Dictionary<string, int> _downloadRetries;
        /// <summary>
        /// Last related-package operation reported during detection for each package id; a later
        /// report for the same id overwrites the earlier one.
        /// </summary>
        private readonly Dictionary<string, RelatedOperation> _relatedOperations = new Dictionary<string, RelatedOperation>();

        /// <summary>
        /// Once true, every progress, error and MSI-message handler answers the engine with Cancel.
        /// </summary>
        private bool _canceled;
        private bool _downgrade;
        private bool _upgrade;
        private bool _installed;
        /// <summary>
        /// Read directly by the command lambdas and Title; writes go through State so that change
        /// notifications and command requery happen.
        /// </summary>
        private InstallationState _state;
        /// <summary>
        /// Cleared by DetectBegin and set by Plan; Title uses it to choose between an
        /// action-specific failure title and a generic one.
        /// </summary>
        private bool _planAttempted;
        /// <summary>
        /// Action passed to the last Plan call; Title, ExecutePackageBegin and
        /// ExecutePackageComplete all read it after planning.
        /// </summary>
        private LaunchAction _plannedAction;
        private ICommand _cancelCommand;
        private ICommand _rebootCommand;
        private ICommand _installCommand;
        private ICommand _repairCommand;
        private ICommand _uninstallCommand;
        private ICommand _tryAgainCommand;
        private string _message;
        private bool _executing;
        private int _totalProgress;
        private int _cacheProgress;
        private int _executeProgress;
        /// <summary>
        /// Set by CancelCommand and consumed at the next ExecutePackageBegin, where it is always
        /// cleared again.
        /// </summary>
        private bool _cancelPending;
        /// <summary>
        /// Set only in ApplyComplete and never cleared in this class, so the install, repair and
        /// uninstall commands stay disabled after the first apply.
        /// </summary>
        private bool _applyComplete;
        private bool _eulaAcceptChecked;
        /// <summary>
        /// Null until RequiresElevation first runs; it then caches the result for the life of the
        /// object.
        /// </summary>
        private bool? _requiresElevation;
        /// <summary>
        /// Starts true and is replaced at each ExecutePackageBegin by the starting package's
        /// CanCancel; false when the package id is not in the list.
        /// </summary>
        private bool _canCancelDuringApply = true;

        /// <summary>
        /// Filled by DetectedPackage on the UI thread, so bound lists can observe the additions.
        /// </summary>
        private readonly ObservableCollection<PackageInfo> _packages = new ObservableCollection<PackageInfo>();


        /// <summary>
        /// Subscribes to all engine events; it has to run before Refresh calls Model.Detect, or the
        /// early detect events would go unhandled.
        /// </summary>
        public InstallationViewModel(RootViewModel root)
        {
            _root = root;

            _downloadRetries = new Dictionary<string, int>();

            // Detection events: these set the flags and package list that DetectComplete uses to
            // choose the state.
            Model.Bootstrapper.DetectBegin += this.DetectBegin;
            Model.Bootstrapper.DetectRelatedBundle += this.DetectedRelatedBundle;
            Model.Bootstrapper.DetectPackageComplete += this.DetectedPackage;
            Model.Bootstrapper.DetectRelatedMsiPackage += this.DetectedRelatedMsiPackage;
            Model.Bootstrapper.DetectComplete += this.DetectComplete;

            // Planning events: PlanComplete starts Apply when planning succeeds.
            Model.Bootstrapper.PlanPackageBegin += this.PlanPackageBegin;
            Model.Bootstrapper.PlanComplete += this.PlanComplete;

            // Apply events: progress values, per-package status, errors, source resolution and the
            // final result.
            Model.Bootstrapper.CacheAcquireProgress += this.ApplyCacheProgress;
            Model.Bootstrapper.ApplyBegin += this.ApplyBegin;
            Model.Bootstrapper.ExecutePackageBegin += this.ExecutePackageBegin;
            Model.Bootstrapper.ExecutePackageComplete += this.ExecutePackageComplete;
            Model.Bootstrapper.ExecuteProgress += this.ApplyExecuteProgress;
            Model.Bootstrapper.Progress += this.ApplyProgress;
            Model.Bootstrapper.ExecuteMsiMessage += this.ExecuteMsiMessage;
            Model.Bootstrapper.Error += this.ExecuteError;
            Model.Bootstrapper.ResolveSource += this.ResolveSource;
            Model.Bootstrapper.ApplyComplete += this.ApplyComplete;
        }

        public Model Model { get { return _root.Model; } }

        public ObservableCollection<PackageInfo> Packages { get { return _packages; } }

        public bool Canceled
        {
            get { return _canceled; }

            set
            {
                if (_canceled != value)
                {
                    _canceled = value;
                    OnPropertyChanged("Canceled");
                }
            }
        }

        /// <summary>
        /// Holds the latest MSI message or the text of the last error that ExecuteError showed.
        /// </summary>
        public string Message
        {
            get { return _message; }

            set
            {
                if (_message != value)
                {
                    _message = value;
                    OnPropertyChanged("Message");
                }
            }
        }

        /// <summary>
        /// Overall percentage from the engine's Progress event.
        /// </summary>
        public int TotalProgress
        {
            get { return _totalProgress; }

            set
            {
                if (_totalProgress != value)
                {
                    _totalProgress = value;
                    OnPropertyChanged("TotalProgress");
                }
            }
        }

        /// <summary>
        /// Overall cache-acquire percentage, updated by ApplyCacheProgress.
        /// </summary>
        public int CacheProgress
        {
            get { return _cacheProgress; }

            set
            {
                if (_cacheProgress != value)
                {
                    _cacheProgress = value;
                    OnPropertyChanged("CacheProgress");
                }
            }
        }

        /// <summary>
        /// Overall execute percentage, updated by ApplyExecuteProgress.
        /// </summary>
        public int ExecuteProgress
        {
            get { return _executeProgress; }

            set
            {
                if (_executeProgress != value)
                {
                    _executeProgress = value;
                    OnPropertyChanged("ExecuteProgress");
                }
            }
        }

        /// <summary>
        /// True between ApplyBegin and ApplyComplete.
        /// </summary>
        public bool Executing
        {
            get { return _executing; }

            set
            {
                if (_executing != value)
                {
                    _executing = value;
                    OnPropertyChanged("Executing");
                }
            }
        }

        /// <summary>
        /// Set when detection finds a related bundle or main package that is newer than this one;
        /// DetectComplete then shows the different-version state.
        /// </summary>
        public bool Downgrade
        {
            get { return _downgrade; }

            set
            {
                if (_downgrade != value)
                {
                    _downgrade = value;
                    OnPropertyChanged("Downgrade");
                }
            }
        }

        /// <summary>
        /// Set when detection finds a related bundle or main package that this bundle would
        /// major-upgrade or minor-update.
        /// </summary>
        public bool Upgrade
        {
            get { return _upgrade; }

            set
            {
                if (_upgrade != value)
                {
                    _upgrade = value;
                    OnPropertyChanged("Upgrade");
                }
            }
        }

        /// <summary>
        /// Reflects whether the main package was detected as present while no upgrade or downgrade
        /// had been recorded; it enables UninstallCommand.
        /// </summary>
        public bool Installed
        {
            get { return _installed; }

            set
            {
                if (_installed != value)
                {
                    _installed = value;
                    OnPropertyChanged("Installed");
                }
            }
        }

        /// <summary>
        /// Bound to the licence checkbox; also forced to true by DetectComplete for unattended
        /// installs and updates.
        /// </summary>
        public bool EulaAcceptChecked
        {
            get { return _eulaAcceptChecked; }

            set
            {
                if (_eulaAcceptChecked != value)
                {
                    _eulaAcceptChecked = value;
                    OnPropertyChanged("EulaAcceptChecked");
                    // Makes WPF re-run CanExecute, so InstallCommand enables or disables at once
                    // when the box is ticked or cleared.
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }
        
        /// <summary>
        /// While true, CancelCommand is disabled so a cancel request cannot be queued twice.
        /// </summary>
        public bool CancelPending
        {
            get { return _cancelPending; }

            set
            {
                if (_cancelPending != value)
                {
                    _cancelPending = value;
                    OnPropertyChanged("CancelPending");
                }
            }
        }

        /// <summary>
        /// Builds a new image on every get from the system's stock shield icon; it returns null
        /// before Windows Vista, where the stock-icon call does not exist, or when any step throws.
        /// </summary>
        public ImageSource ShieldIcon
        {
            get
            {
                ImageSource shieldIcon = null;

                if (Environment.OSVersion.Version.Major >= 6)
                {
                    try
                    {
                        SHSTOCKICONINFO info = new SHSTOCKICONINFO();
                        // The native call reads cbSize to know the structure version, so it must
                        // be set before the call.
                        info.cbSize = (UInt32)Marshal.SizeOf(typeof(SHSTOCKICONINFO));

                        // Turns a failing HRESULT into an exception, which the catch below
                        // absorbs, so the property returns null.
                        Marshal.ThrowExceptionForHR(SHGetStockIconInfo(SHSTOCKICONID.SIID_SHIELD, SHGSI.SHGSI_ICON | SHGSI.SHGSI_SMALLICON, ref info));

                        shieldIcon = Imaging.CreateBitmapSourceFromHIcon(info.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

                        // Each get obtains a new icon handle, and it is released here once the
                        // bitmap source has been created from it.
                        DestroyIcon(info.hIcon);
                    }
                    catch (Exception)
                    {
                        // Unable to get the shield icon for some reason so just leave it blank.
                    }
                }

                return shieldIcon;
            }
        }

        /// <summary>
        /// Shows the shield next to the action buttons only when the process is not running as an
        /// administrator.
        /// </summary>
        public Visibility ShieldIconVisibility
        {
            get { return this.RequiresElevation ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Evaluated once and then cached; for example, a standard user on Windows 10 gets true,
        /// and the same user running elevated gets false.
        /// </summary>
        public bool RequiresElevation
        {
            get
            {
                if (!_requiresElevation.HasValue)
                {
                    // Windows OS versions earlier than Vista don't have UAC.
                    if (Environment.OSVersion.Version.Major < 6)
                    {
                        _requiresElevation = false;
                    }
                    else
                    {
                        WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                        _requiresElevation = !principal.IsInRole(WindowsBuiltInRole.Administrator);
                    }
                }

                return _requiresElevation.Value;
            }
        }

        public ICommand CloseCommand
        {
            get { return _root.CloseCommand; }
        }

        /// <summary>
        /// Enabled only while Applying and no cancel is already pending. If the running package can
        /// be canceled, it asks the user at once; otherwise it only queues the request, and
        /// ExecutePackageBegin asks before the next package starts.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand(param =>
                    {
                        if (_canCancelDuringApply)
                        {
                            lock (this)
                            {
                                // A No answer leaves Canceled false, so the progress callbacks
                                // keep returning Ok.
                                this.Canceled = this.PromptCancel();

                                if (this.Canceled)
                                {
                                    this.CancelPending = true;
                                }
                            }
                        }
                        else
                        {
                            // The prompt is deferred because the current package cannot be
                            // interrupted.
                            this.CancelPending = true;
                        }
                    },
                    param => _state == InstallationState.Applying && !this.CancelPending);
                }

                return _cancelCommand;
            }
        }

        /// <summary>
        /// Prompts user to confirm the cancel.
        /// </summary>
        /// <returns><b>true</b> to cancel the install; <b>false</b> otherwise.</returns>
        /// <remarks>
        /// Must be called on the UI thread!
        /// </remarks>
        private bool PromptCancel()
        {
            // With no window, as in a silent run, there is nobody to ask, so the cancel counts as
            // confirmed.
            if (EtsSetup.View == null)
            {
                return true;
            }
            else if (EtsSetup.View.Dispatcher.CheckAccess())
            {
                return MessageBoxResult.Yes == MessageBox.Show(EtsSetup.View, Cyteza.Ets.Setup.Properties.Resources.PromptCancel, Cyteza.Ets.Setup.Properties.Resources.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            // Off the UI thread it calls itself again through the dispatcher, where the
            // CheckAccess branch shows the dialog and its answer is returned.
            return EtsSetup.View.Dispatcher.Invoke(() => this.PromptCancel());
        }

        /// <summary>
        /// Enabled only in RebootRequired; it casts the engine object to the setup application type
        /// to request the reboot.
        /// </summary>
        public ICommand RebootCommand
        {
            get
            {
                if (_rebootCommand == null)
                {
                    _rebootCommand = new RelayCommand(param =>
                    {
                        ((EtsSetup)this.Model.Bootstrapper).Reboot();
                    },
                    param => _state == InstallationState.RebootRequired);
                }

                return _rebootCommand;
            }
        }

        /// <summary>
        /// True only when nothing is installed and no apply has finished; both State and
        /// ApplyComplete raise its change notification because it reads both values.
        /// </summary>
        public bool InstallButtonVisible
        {
            get { return _state == InstallationState.DetectedAbsent && !_applyComplete; }
        }

        /// <summary>
        /// Needs the fresh-install state and the ticked licence box before it can run.
        /// </summary>
        public ICommand InstallCommand
        {
            get
            {
                if (_installCommand == null)
                {
                    _installCommand = new RelayCommand(param =>
                    {
                        this.Plan(LaunchAction.Install);
                    },
                    param => this.InstallButtonVisible && this.EulaAcceptChecked);
                }

                return _installCommand;
            }
        }

        /// <summary>
        /// Allowed only when this exact version is present, meaning no related upgrade or downgrade
        /// was detected, and no apply has finished yet.
        /// </summary>
        public ICommand RepairCommand
        {
            get
            {
                if (_repairCommand == null)
                {
                    _repairCommand = new RelayCommand(param =>
                    {
                        this.Plan(LaunchAction.Repair);
                    },
                    param => _state == InstallationState.DetectedPresent && !this.Upgrade && !this.Downgrade && !_applyComplete);
                }

                return _repairCommand;
            }
        }

        /// <summary>
        /// Keys off Installed instead of a detect state, so it stays available in any state except
        /// Applying until an apply completes.
        /// </summary>
        public ICommand UninstallCommand
        {
            get
            {
                if (_uninstallCommand == null)
                {
                    _uninstallCommand = new RelayCommand(param =>
                    {
                        this.Plan(LaunchAction.Uninstall);
                    },
                    param => this.Installed && this.State != InstallationState.Applying && !_applyComplete);
                }

                return _uninstallCommand;
            }
        }

        public ICommand TryAgainCommand
        {
            get
            {
                if (_tryAgainCommand == null)
                {
                    _tryAgainCommand = new RelayCommand(param =>
                    {
                        this.Plan(_plannedAction);
                    },
                    param => false);
                }

                return _tryAgainCommand;
            }
        }

        /// <summary>
        /// Setting a new value also notifies Title and InstallButtonVisible, which are computed
        /// from _state, and asks WPF to requery every command's CanExecute.
        /// </summary>
        public InstallationState State
        {
            get { return _state; }

            set
            {
                if (_state != value)
                {
                    _state = value;

                    this.OnPropertyChanged("State");
                    this.OnPropertyChanged("Title");
                    this.OnPropertyChanged("InstallButtonVisible");

                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        /// <summary>
        /// Gets the window title.
        /// </summary>
        public string Title
        {
            // Chooses the window title from the state and, for apply and failure states, from the
            // planned action; for example Applying with Repair gives the repair-in-progress title.
            get
            {
                switch (_state)
                {
                    case InstallationState.Initializing:
                        return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleInitializing;

                    case InstallationState.DetectedPresent:
                        return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleDetectedPresent;

                    case InstallationState.DetectedDifferentVersion:
                        return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleDetectedNewer;

                    case InstallationState.DetectedAbsent:
                        // Inserts the bundle's friendly version into the resource format string.
                        return string.Format(Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleDetectedAbsent, _root.Model.FriendlyVersion);

                    case InstallationState.Applying:
                        switch (_plannedAction)
                        {
                            case LaunchAction.Install:
                                return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleApplyingInstall;

                            case LaunchAction.Repair:
                                return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleApplyingRepair;

                            case LaunchAction.Uninstall:
                                return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleApplyingUninstall;

                            default:
                                return "Unexpected action state";
                        }

                    case InstallationState.Applied:
                        switch (_plannedAction)
                        {
                            case LaunchAction.Install:
                                return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleAppliedInstall;

                            case LaunchAction.Repair:
                                return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleAppliedRepair;

                            case LaunchAction.Uninstall:
                                return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleAppliedUninstall;

                            default:
                                return "Unexpected action state";
                        }

                    case InstallationState.Failed:
                    case InstallationState.NoLicense:
                        // A cancel takes precedence over the action-specific failure title.
                        if (this.Canceled)
                        {
                            return Cyteza.Ets.Setup.Properties.Resources.InstallationStateCanceled;
                        }

                        // Failures that happen before any plan, such as a launch-condition or
                        // detection failure, fall through to the generic text.
                        if (_planAttempted)
                        {
                            switch (_plannedAction)
                            {
                                case LaunchAction.Install:
                                    return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleFailedInstall;

                                case LaunchAction.Repair:
                                    return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleFailedRepair;

                                case LaunchAction.Uninstall:
                                    return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleFailedUninstall;

                                default:
                                    return "Unexpected action state";
                            }
                        }
                        else
                        {
                            return "Unexpected failure";
                        }

                    case InstallationState.RebootRequired:
                        return Cyteza.Ets.Setup.Properties.Resources.InstallationStateTitleRebootRequired;
                }

                return "Unknown view model state";
            }
        }

        /// <summary>
        /// Always raises a change notification, even when the same text is set again.
        /// </summary>
        public string ErrorText
        {
            get { return _errorText; }
            set { _errorText = value; OnPropertyChanged("ErrorText"); }
        }

        /// <summary>
        /// Entry point for a run: it checks launch conditions and either fails at once or resets
        /// the cancel flags and starts detection, which drives the rest of the event chain.
        /// </summary>
        public void Refresh()
        {
            if (!this.VerifyLaunchConditions())
            {
                // Ensure change the apply complete status in case we are in non-interactive mode.
                this.ApplyCompleteStatus = 1;
                // Moving to Failed before any plan makes Title show its generic failure text.
                this.State = InstallationState.Failed;

                // Keeps a more specific message already set by VerifyOSVersion or
                // VerifyServicePack and only fills in the general one.
                if (string.IsNullOrEmpty(ErrorText))
                {
                    ErrorText = Cyteza.Ets.Setup.Properties.Resources.LaunchConditionsFail_General;
                }

                // In passive mode nobody interacts with the window, so it is closed; with the full
                // UI it stays open to show the error.
                if (EtsSetup.View != null && this.Model.Display == Display.Passive)
                {
                    EtsSetup.View.Dispatcher.Invoke(() =>
                    {
                        EtsSetup.View.Close();
                    });
                }
            }
            else
            {
                // make sure these are reset before starting.
                this.Canceled = false;
                this.CancelPending = false;

                // Starts the engine's detection; the results arrive through DetectBegin, the
                // detect handlers and finally DetectComplete.
                this.Model.Detect();
            }
        }

        #region Verify Launch Conditions

        /// <summary>
        /// Only the OS version is checked here; any false result makes Refresh fail the run.
        /// </summary>
        private bool VerifyLaunchConditions()
        {
            if (!this.VerifyOSVersion())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sizes the inline path buffer in SHSTOCKICONINFO.
        /// </summary>
        private const int MAX_PATH = 260;

        /// <summary>
        /// Flags for SHGetStockIconInfo; ShieldIcon combines SHGSI_ICON and SHGSI_SMALLICON to
        /// request a small icon handle.
        /// </summary>
        [Flags]
        private enum SHGSI : uint
        {
            SHGSI_ICONLOCATION = 0,
            SHGSI_ICON = 0x000000100,
            SHGSI_SYSICONINDEX = 0x000004000,
            SHGSI_LINKOVERLAY = 0x000008000,
            SHGSI_SELECTED = 0x000010000,
            SHGSI_LARGEICON = 0x000000000,
            SHGSI_SMALLICON = 0x000000001,
            SHGSI_SHELLICONSIZE = 0x000000004
        }

        /// <summary>
        /// Stock icon identifiers for SHGetStockIconInfo; ShieldIcon passes SIID_SHIELD.
        /// </summary>
        private enum SHSTOCKICONID : uint
        {
            SIID_DOCNOASSOC = 0,
            SIID_DOCASSOC = 1,
            SIID_APPLICATION = 2,
            SIID_FOLDER = 3,
            SIID_FOLDEROPEN = 4,
            SIID_DRIVE525 = 5,
            SIID_DRIVE35 = 6,
            SIID_DRIVEREMOVE = 7,
            SIID_DRIVEFIXED = 8,
            SIID_DRIVENET = 9,
            SIID_DRIVENETDISABLED = 10,
            SIID_DRIVECD = 11,
            SIID_DRIVERAM = 12,
            SIID_WORLD = 13,
            SIID_SERVER = 15,
            SIID_PRINTER = 16,
            SIID_MYNETWORK = 17,
            SIID_FIND = 22,
            SIID_HELP = 23,
            SIID_SHARE = 28,
            SIID_LINK = 29,
            SIID_SLOWFILE = 30,
            SIID_RECYCLER = 31,
            SIID_RECYCLERFULL = 32,
            SIID_MEDIACDAUDIO = 40,
            SIID_LOCK = 47,
            SIID_AUTOLIST = 49,
            SIID_PRINTERNET = 50,
            SIID_SERVERSHARE = 51,
            SIID_PRINTERFAX = 52,
            SIID_PRINTERFAXNET = 53,
            SIID_PRINTERFILE = 54,
            SIID_STACK = 55,
            SIID_MEDIASVCD = 56,
            SIID_STUFFEDFOLDER = 57,
            SIID_DRIVEUNKNOWN = 58,
            SIID_DRIVEDVD = 59,
            SIID_MEDIADVD = 60,
            SIID_MEDIADVDRAM = 61,
            SIID_MEDIADVDRW = 62,
            SIID_MEDIADVDR = 63,
            SIID_MEDIADVDROM = 64,
            SIID_MEDIACDAUDIOPLUS = 65,
            SIID_MEDIACDRW = 66,
            SIID_MEDIACDR = 67,
            SIID_MEDIACDBURN = 68,
            SIID_MEDIABLANKCD = 69,
            SIID_MEDIACDROM = 70,
            SIID_AUDIOFILES = 71,
            SIID_IMAGEFILES = 72,
            SIID_VIDEOFILES = 73,
            SIID_MIXEDFILES = 74,
            SIID_FOLDERBACK = 75,
            SIID_FOLDERFRONT = 76,
            SIID_SHIELD = 77,
            SIID_WARNING = 78,
            SIID_INFO = 79,
            SIID_ERROR = 80,
            SIID_KEY = 81,
            SIID_SOFTWARE = 82,
            SIID_RENAME = 83,
            SIID_DELETE = 84,
            SIID_MEDIAAUDIODVD = 85,
            SIID_MEDIAMOVIEDVD = 86,
            SIID_MEDIAENHANCEDCD = 87,
            SIID_MEDIAENHANCEDDVD = 88,
            SIID_MEDIAHDDVD = 89,
            SIID_MEDIABLURAY = 90,
            SIID_MEDIAVCD = 91,
            SIID_MEDIADVDPLUSR = 92,
            SIID_MEDIADVDPLUSRW = 93,
            SIID_DESKTOPPC = 94,
            SIID_MOBILEPC = 95,
            SIID_USERS = 96,
            SIID_MEDIASMARTMEDIA = 97,
            SIID_MEDIACOMPACTFLASH = 98,
            SIID_DEVICECELLPHONE = 99,
            SIID_DEVICECAMERA = 100,
            SIID_DEVICEVIDEOCAMERA = 101,
            SIID_DEVICEAUDIOPLAYER = 102,
            SIID_NETWORKCONNECT = 103,
            SIID_INTERNET = 104,
            SIID_ZIPFILE = 105,
            SIID_SETTINGS = 106,
            SIID_DRIVEHDDVD = 132,
            SIID_DRIVEBD = 133,
            SIID_MEDIAHDDVDROM = 134,
            SIID_MEDIAHDDVDR = 135,
            SIID_MEDIAHDDVDRAM = 136,
            SIID_MEDIABDROM = 137,
            SIID_MEDIABDR = 138,
            SIID_MEDIABDRE = 139,
            SIID_CLUSTEREDDRIVE = 140,
            SIID_MAX_ICONS = 174
        }

        /// <summary>
        /// Must match the native structure's field order and size, including the fixed
        /// 260-character Unicode path, because cbSize is computed from this layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHSTOCKICONINFO
        {
            public UInt32 cbSize;
            public IntPtr hIcon;
            public Int32 iSysIconIndex;
            public Int32 iIcon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string szPath;
        }

        /// <summary>
        /// Values compared against OSVERSIONINFOEX.wProductType; VerifyOSVersion treats
        /// VER_NT_WORKSTATION as client Windows and anything else as a server.
        /// </summary>
        private const Int32 VER_NT_WORKSTATION = 1;
        private const Int32 VER_NT_SERVER = 3;
        private const Int32 SM_SERVERR2 = 89;

        /// <summary>
        /// Returns an HRESULT, which ShieldIcon passes to Marshal.ThrowExceptionForHR.
        /// </summary>
        [DllImport("Shell32.dll", EntryPoint = "SHGetStockIconInfo")]
        private static extern int SHGetStockIconInfo(SHSTOCKICONID siid, SHGSI uFlags, ref SHSTOCKICONINFO psii);

        /// <summary>
        /// Releases the icon handle returned by SHGetStockIconInfo.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "DestroyIcon", SetLastError = true)]
        private static extern int DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Fills the structure in place and returns false on failure; dwOSVersionInfoSize has to be
        /// set first.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVersionEx")]
        private static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
        private static extern int GetSystemMetrics(int smIndex);

        [DllImport("msi.dll", EntryPoint = "DllGetVersion")]
        private static extern int MsiDllGetVersion(ref DLLVERSIONINFO dllVersionInfo);

        [DllImport("msi.dll", EntryPoint = "MsiGetProductInfo", CharSet = CharSet.Unicode)]
        private static extern int MsiGetProductInfo(string product, string property, [Out] StringBuilder valueBuf, ref int len);

        /// <summary>
        /// Laid out sequentially by default for a C# struct, so the field order mirrors the native
        /// extended version structure that GetVersionEx fills.
        /// </summary>
        private struct OSVERSIONINFOEX
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public short wServicePackMajor;
            public short wServicePackMinor;
            public short wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        /// <summary>
        /// Verifies the Windows version is compatible with our requirements.
        /// </summary>
        /// <remarks>
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/sysinfo/base/getting_the_system_version.asp
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/sysinfo/base/osversioninfoex_str.asp
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/sysinfo/base/getsystemmetrics.asp
        /// </remarks>
        private bool VerifyOSVersion()
        {
            // Setting the size of the extended structure asks GetVersionEx for the service pack
            // and product type fields as well.
            OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();
            osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));

            // Returns false without setting ErrorText, so Refresh falls back to the general
            // launch-condition message.
            if (!GetVersionEx(ref osVersionInfo))
            {
                return false;
            }

            // Windows 7 / Windows Server 2008 R2
            if (6 == osVersionInfo.dwMajorVersion && 1 == osVersionInfo.dwMinorVersion)
            {
                // On 6.1, workstation and server are told apart only so that the message names the
                // right system; both need service pack 1.
                if (VER_NT_WORKSTATION == osVersionInfo.wProductType)
                {
                    // For example, Windows 7 with wServicePackMajor 0 fails here and the message
                    // names service pack 1 and "Windows 7".
                    if (!this.VerifyServicePack(osVersionInfo, 1, "Windows 7"))
                    {
                        return false;
                    }
                }
                else // server
                {
                    if (!this.VerifyServicePack(osVersionInfo, 1, "Windows Server 2008 R2"))
                    {
                        return false;
                    }
                }
            }
            // Windows 8 / Windows Server 2012
            else if (6 == osVersionInfo.dwMajorVersion && 2 == osVersionInfo.dwMinorVersion)
            {
            }
            // Windows 8.1 / Windows Server 2012 R2
            else if (6 == osVersionInfo.dwMajorVersion && 3 == osVersionInfo.dwMinorVersion)
            {
            }
            // Windows 10
            else if (10 == osVersionInfo.dwMajorVersion)
            {
            }
            else // unsupported OS...
            {
                // Any version not matched above, such as 6.0 or 5.x, is rejected with the
                // unsupported-OS message.
                this.ErrorText = String.Format(Cyteza.Ets.Setup.Properties.Resources.LaunchConditionsFail_UnsupportedOS);
                return false;
            }

            return true;
        }

        /// <remarks>
        /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/sysinfo/base/osversioninfoex_str.asp
        /// </remarks>
        private bool VerifyServicePack(OSVERSIONINFOEX osVersionInfo, Int16 minSp, [Localizable(false)] string osName)
        {
            // Compares only the major service pack number; for example, minSp 1 with service pack
            // 0 sets the formatted message and returns false.
            if (osVersionInfo.wServicePackMajor < minSp)
            {
                this.ErrorText = String.Format(Cyteza.Ets.Setup.Properties.Resources.LaunchConditionsFail_SP, minSp, osName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Receives the MSI DLL version; cbSize must be set before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DLLVERSIONINFO
        {
            public int cbSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformID;
        }

        /// <summary>
        /// MSI 4.5 API brings new capabilities such as transactions and restart manager.
        /// </summary>
        /// <remarks>
        /// http://msdn.microsoft.com/library/en-us/msi/setup/msidllgetversion.asp
        /// </remarks>
        private bool VerifyInstallerVersion()
        {
            // Accepts MSI 4.5 or later: 5.0 passes the first test, 4.5 passes the second, and 4.0
            // falls through and sets the MSI version message.
            DLLVERSIONINFO versionInfo = new DLLVERSIONINFO();
            versionInfo.cbSize = Marshal.SizeOf(typeof(DLLVERSIONINFO));
            MsiDllGetVersion(ref versionInfo);

            if (versionInfo.dwMajorVersion > 4)
            {
                return true;
            }
            else if (versionInfo.dwMajorVersion == 4 && versionInfo.dwMinorVersion >= 5)
            {
                return true;
            }

            this.ErrorText = Cyteza.Ets.Setup.Properties.Resources.LaunchConditionsFail_MsiVersion;

            return false;
        }
        #endregion

        /// <summary>
        /// Opens the license file that lies beside the setup assembly.
        /// </summary>
        private void LaunchLicense()
        {
            // Builds the licence path from the folder of the executing assembly and opens it only
            // when that folder could be determined.
            var location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (location != null) EtsSetup.LaunchUrl(Path.Combine(location, "License.rtf"));
        }

        /// <summary>
        /// Plans the apply action and transitions to the Applying state.
        /// </summary>
        /// <param name="action">LaunchAction to pass to the Bootstrapper.</param>
        private void Plan(LaunchAction action)
        {
            // When one of the tool's processes is running and a window exists, the user is warned
            // and nothing is planned; the user has to close the tool and press the button again.
            if (IsEts6Running() && !PromptCloseEts6())
            {
                return;
            }

            // From here on, a failure shows the action-specific title instead of the generic one.
            _planAttempted = true;

            _plannedAction = action;
            // Clears any cancel left over from an earlier attempt, so the new apply does not stop
            // at its first progress callback.
            Canceled = false;
            CancelPending = false;
            // The state changes before Model.Plan so the title and commands reflect the running
            // action; PlanComplete later moves on to Apply.
            State = InstallationState.Applying;
            this.Model.Plan(_plannedAction);
        }

        /// <summary>
        /// Check if ETS 6 is running
        /// </summary>
        private bool IsEts6Running()
        {
            // Returns true if any running process name matches one of the three listed names,
            // ignoring case.
            return Process.GetProcesses().Any(
                e => e.ProcessName.Equals("ETS6", StringComparison.OrdinalIgnoreCase)
                  || e.ProcessName.Equals("ETS6N", StringComparison.OrdinalIgnoreCase)
                  || e.ProcessName.Equals("ETS6C", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Tells the user to close ETS 6 before continuing.
        /// </summary>
        /// <returns><b>true</b> if there is no window to show the message in; <b>false</b> otherwise.</returns>
        /// <remarks>
        /// Must be called on the UI thread!
        /// </remarks>
        private bool PromptCloseEts6()
        {
            // Without a window nobody can be told, so the check passes and unattended runs go
            // ahead.
            if (EtsSetup.View == null)
            {
                return true;
            }

            else if(EtsSetup.View.Dispatcher.CheckAccess())
            {
                // After the warning it returns false, which makes Plan return without planning.
                MessageBox.Show(EtsSetup.View, Cyteza.Ets.Setup.Properties.Resources.PromptCloseEts, Cyteza.Ets.Setup.Properties.Resources.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            // Off the UI thread it calls itself again through the dispatcher so the message box is
            // shown on the UI thread.
            return EtsSetup.View.Dispatcher.Invoke(() => this.PromptCloseEts6());
        }

        #region Bootstrapper event handlers

        /// <summary>
        /// Engine events arrive on the engine's thread; each handler calls itself again
        /// synchronously through the dispatcher and returns. The synchronous Invoke makes the
        /// engine wait, so any e.Result set on the UI thread is in place before the engine reads
        /// it.
        /// </summary>
        private void DetectBegin(object sender, DetectBeginEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.DetectBegin(sender, e)));
                return;
            }

            // Clearing _planAttempted makes a failure before the next plan show the generic title.
            this.State = InstallationState.Initializing;
            _planAttempted = false;
        }

        private void DetectedRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.DetectedRelatedBundle(sender, e)));
                return;
            }

            // Downgrade means the related bundle is newer; major upgrade and minor update both
            // count as Upgrade, and any other operation leaves both flags unchanged.
            if (RelatedOperation.Downgrade == e.Operation)
            {
                this.Downgrade = true;
            }
            else if (RelatedOperation.MajorUpgrade == e.Operation || RelatedOperation.MinorUpdate == e.Operation)
            {
                this.Upgrade = true;
            }
        }

        private void DetectedPackage(object sender, DetectPackageCompleteEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.DetectedPackage(sender, e)));
                return;
            }

            // IsPackageApplicable accepts every id, so every detected package gets an entry in the
            // list.
            if (this.IsPackageApplicable(e.PackageId))
            {
                _packages.Add(new PackageInfo(this, e.PackageId, e.State));

                // Installed comes only from the package with id "ETS6" and only if no upgrade or
                // downgrade was flagged before this event, so it depends on the earlier
                // related-detection events.
                if(e.PackageId.Equals("ETS6", StringComparison.Ordinal) && !this.Upgrade && !this.Downgrade)
                {
                    this.Installed = (PackageState.Present == e.State);
                }
            }
        }

        private void DetectedRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.DetectedRelatedMsiPackage(sender, e)));
                return;
            }

            // Track upgrade and downgraded state.
            if (e.PackageId.Equals("ETS6", StringComparison.Ordinal))
            {
                if (RelatedOperation.Downgrade == e.Operation)
                {
                    this.Downgrade = true;
                }
                else if (RelatedOperation.MajorUpgrade == e.Operation || RelatedOperation.MinorUpdate == e.Operation)
                {
                    this.Upgrade = true;
                }
            }

            // Recorded for every package, not just the main one, so GetRelatedPackageOperation can
            // answer for any id.
            _relatedOperations[e.PackageId] = e.Operation;
        }

        private bool IsPackageApplicable(string packageId)
        {
            // Returns true for every id.
            return true;
        }

        public RelatedOperation GetRelatedPackageOperation(string packageId)
        {
            RelatedOperation operation;

            // Ids never reported during detection are treated as having no related operation.
            if (!_relatedOperations.TryGetValue(packageId, out operation))
            {
                operation = RelatedOperation.None;
            }

            return operation;
        }

        private void DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.DetectComplete(sender, e)));
                return;
            }

            // Unknown means no automatic plan; the full UI then waits for a button press.
            LaunchAction plannedAction = LaunchAction.Unknown;

            // An uninstall or repair requested on launch is planned right away unless the full UI is shown
            if (Model.Action == LaunchAction.Uninstall || Model.Action == LaunchAction.Repair)
            {
                // An uninstall or repair requested at launch takes this path regardless of
                // e.Status.
                State = InstallationState.DetectedPresent;

                if (Display.Full != Model.Display)
                {
                    plannedAction = Model.Action;
                }
            }
            else if (Hresult.Succeeded(e.Status))
            {
                // A newer installed version blocks install and repair; the hint tells the user
                // which version this bundle carries.
                if (this.Downgrade)
                {
                    this.State = InstallationState.DetectedDifferentVersion;
                    this.ErrorText = String.Format(Cyteza.Ets.Setup.Properties.Resources.HintDifferentVersion, this.Model.FriendlyVersion);
                }
                else if (this.Installed)
                {
                    // The same version is present, which enables repair and uninstall.
                    this.State = InstallationState.DetectedPresent;
                }
                else if (this.Model.IsUpdate)
                {
                    // An update run only proceeds when there is something to upgrade; the licence
                    // is treated as accepted and Install is planned without asking.
                    if (this.Upgrade)
                    {
                        this.EulaAcceptChecked = true;
                        plannedAction = LaunchAction.Install;
                    }
                    else
                    {
                        // An update with nothing to upgrade fails with a message naming this
                        // bundle's version.
                        this.ErrorText = String.Format(Cyteza.Ets.Setup.Properties.Resources.NoUpdatableProductFound, this.Model.FriendlyVersion);
                        this.State = InstallationState.Failed;
                    }
                }
                else if (Display.Full != this.Model.Display)
                {
                    // Passive or silent fresh installs cannot show the licence box, so it is
                    // ticked here and Install is planned. For example, a passive run with nothing
                    // installed and no update flag ends up here.
                    this.EulaAcceptChecked = true;
                    plannedAction = LaunchAction.Install;
                }
                else // not installed and running with the full UI.
                {
                    this.State = InstallationState.DetectedAbsent;
                }
            }
            else
            {
                // Detection failed, so no plan is made.
                this.State = InstallationState.Failed;
            }

            this.Model.LogFormat(LogLevel.Standard, "DetectComplete, resulting state: {0}, DisplayLevel={1}", this.State, this.Model.Display);

            // Plan runs after the state has been set and logged; it can still return early if the
            // tool is running and a window can show the warning.
            if (LaunchAction.Unknown != plannedAction)
            {
                this.Model.LogFormat(LogLevel.Standard, "Planning action {0}", plannedAction);
                this.Plan(plannedAction);
            }
        }

        private void PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.PlanPackageBegin(sender, e)));
                return;
            }

            // Skip MBAs netfx package if it would cause a reboot
            if (this.Model.GetStringVariable("MbaNetfxPackageId") != null && e.PackageId.Equals(this.Model.GetStringVariable("MbaNetfxPackageId"), StringComparison.Ordinal))
            {
                e.State = RequestState.None;
            }
        }

        private void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.PlanComplete(sender, e)));
                return;
            }

            // Success starts the apply phase; a failure leaves the run in Failed without applying.
            if (Hresult.Succeeded(e.Status))
            {
                this.State = InstallationState.Applying;
                this.Model.Apply();
            }
            else
            {
                this.State = InstallationState.Failed;
            }
        }

        private void ApplyBegin(object sender, ApplyBeginEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ApplyBegin(sender, e)));
                return;
            }

            // Resets the retry counters so ResolveSource allows a fresh set of download attempts
            // in this apply.
            this.Executing = true;
            _downloadRetries.Clear();
        }

        private void ApplyProgress(object sender, ProgressEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ApplyProgress(sender, e)));
                return;
            }

            this.TotalProgress = e.OverallPercentage;
            // The progress callbacks are where a cancel reaches the engine: once Canceled is true,
            // the next progress event answers Cancel.
            e.Result = this.Canceled ? Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel : Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Ok;
        }

        private void ApplyCacheProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ApplyCacheProgress(sender, e)));
                return;
            }

            this.CacheProgress = e.OverallPercentage;
            // Same cancel rule as ApplyProgress, applied while packages are being cached.
            e.Result = this.Canceled ? Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel : Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Ok;
        }

        private void ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ExecutePackageBegin(sender, e)));
                return;
            }

            // A cancel queued while a non-cancelable package ran is confirmed here, between
            // packages; clearing CancelPending afterwards re-enables the cancel command.
            if (this.CancelPending && !this.Canceled)
            {
                this.Canceled = this.PromptCancel();
            }
            this.CancelPending = false;

            if (this.Canceled)
            {
                e.Result = BA.Result.Cancel;
            }
            else if (this.State == InstallationState.RebootRequired)
            {
                e.Result = BA.Result.Cancel;
            }
            else
            {
                // Marks the package as executing, and as uninstalling if that is the planned
                // action, so its list entry updates.
                PackageInfo package = _packages.FirstOrDefault(p => p.PackageId == e.PackageId);
                if (package != null)
                {
                    package.Uninstalling = LaunchAction.Uninstall == _plannedAction;
                    package.Executing = true;
                    // The starting package decides whether a later cancel is asked at once or
                    // queued until the next package begins.
                    _canCancelDuringApply = package.CanCancel;
                }
                else
                {
                    _canCancelDuringApply = false;
                }
            }
        }

        private void ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ExecutePackageComplete(sender, e)));
                return;
            }

            // Hands the planned action and result code to the matching entry; ids not in the list
            // are ignored.
            PackageInfo package = _packages.FirstOrDefault(p => p.PackageId == e.PackageId);
            if (package != null)
            {
                package.ExecuteComplete(_plannedAction, e.Status);
            }
        }

        private void ApplyExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ApplyExecuteProgress(sender, e)));
                return;
            }

            this.ExecuteProgress = e.OverallPercentage;
            // Same cancel rule as ApplyProgress, applied while packages run.
            e.Result = this.Canceled ? Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel : Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Ok;
        }

        private void ExecuteError(object sender, BA.ErrorEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ExecuteError(sender, e)));
                return;
            }

            // After a cancel, errors are neither shown nor recorded, and the result below is
            // Cancel.
            if (!this.Canceled)
            {
                // If the error code is for the user canceling the Setup by denying the UAC prompt (ERROR_CANCELLED), set the Canceled state
                if (e.ErrorCode == Win32Error.Cancelled)
                {
                    this.Canceled = true;
                }
                else
                {
                    // If the error message is not already filled in by the original ETS6 installer, determine it accordingly
                    this.Message = e.ErrorMessage;
                    if (String.IsNullOrEmpty(this.Message))
                    {
                        // Get the hresult
                        int hresult = (0 != (e.ErrorCode & 0x80000000)) ? e.ErrorCode : (unchecked((Int32)0x80070000) | (0xFFFF & e.ErrorCode));

                        // Determine the appropriate message
                        this.Message = Marshal.GetExceptionForHR(hresult).Message;
                    }

                    // Display the message to the user
                    if (Display.Full == this.Model.Display)
                    {
                        EtsSetup.Dispatcher.Invoke((System.Action)(() => MessageBox.Show(EtsSetup.View, this.Message, Cyteza.Ets.Setup.Properties.Resources.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error)));
                    }
                }
            }

            // Cancel when the user canceled or refused elevation, otherwise Ok.
            e.Result = this.Canceled ? Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel : Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Ok;
        }

        private void ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ExecuteMsiMessage(sender, e)));
                return;
            }

            // Shows the latest MSI message text and passes on any cancel to the engine.
            this.Message = e.Message;

            e.Result = this.Canceled ? Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Cancel : Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Ok;
        }

        private void ResolveSource(object sender, ResolveSourceEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ResolveSource(sender, e)));
                return;
            }

            // TryGetValue leaves count at 0 for a new id, and the stored value is incremented
            // before the decision.
            int count;
            _downloadRetries.TryGetValue(e.PackageOrContainerId, out count);
            _downloadRetries[e.PackageOrContainerId] = count + 1;

            // Asks for a download while fewer than three earlier attempts exist and a source URL
            // is known. For example, calls one to three get Download, and the fourth call, with
            // count 3, gets Ok.
            e.Result = count < 3 && !String.IsNullOrEmpty(e.DownloadSource) ? Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Download : Microsoft.Tools.WindowsInstallerXml.Bootstrapper.Result.Ok;
        }

        private void ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // Enter on UI thread.
            if (EtsSetup.View != null && !EtsSetup.View.Dispatcher.CheckAccess())
            {
                EtsSetup.View.Dispatcher.Invoke((System.Action)(() => this.ApplyComplete(sender, e)));
                return;
            }

            // Records the result for the host before the state changes; ApplyCompleteStatus and
            // ApplyRestartStatus stay readable after the window closes.
            this.Executing = false;

            this.ApplyCompleteStatus = e.Status;
            this.ApplyRestartStatus = e.Restart;

            // A required restart takes precedence over the status code.
            if (e.Restart == ApplyRestart.RestartRequired)
            {
                this.State = InstallationState.RebootRequired;
            }
            else if (InstallationState.NoLicense != this.State)
            {
                this.State = Hresult.Succeeded(e.Status) ? InstallationState.Applied : InstallationState.Failed;
            }

            // Disables install, repair and uninstall for the rest of the session.
            _applyComplete = true;

            // Raised by hand because InstallButtonVisible reads _applyComplete, and the State
            // setter does not notify when the state did not change.
            this.OnPropertyChanged("InstallButtonVisible");

            // Automatically close the hosting window when not running with the full UI
            if (Display.Full != this.Model.Display)
            {
                if (Display.Passive == this.Model.Display)
                {
                    this.Model.Log(LogLevel.Verbose, "Automatically closing the window for non-interactive install");

                    // BeginInvoke queues the close, so this handler returns to the engine before
                    // the window goes away.
                    Cyteza.Ets.Setup.EtsSetup.Dispatcher.BeginInvoke((System.Action)(() =>
                    {
                        Cyteza.Ets.Setup.EtsSetup.View.Close();
                    }));
                }
                else
                {
                    // Silent runs have no window to close, so the dispatcher loop is shut down
                    // instead.
                    Cyteza.Ets.Setup.EtsSetup.Dispatcher.InvokeShutdown();
                }
            }

            if (!this.Model.IsUpdate)
            {
                // A normal install, repair or uninstall clears the download cache once the apply
                // ends; update runs skip this.
                Cyteza.Ets.Setup.Model.ClearDownloadCache();
            }

            if (this.Model.IsUpdate && this.State == InstallationState.Applied)
            {
                // Only a successful update schedules the restart of the tool.
                Cyteza.Ets.Setup.Model.ScheduleETSRestart(true);
            }
        }

        /// <summary>
        /// Backing field for ErrorText, set by the launch checks and by DetectComplete.
        /// </summary>
        private string _errorText;

        /// <summary>
        /// Set by ApplyComplete from the engine's status, or by Refresh when the launch conditions
        /// fail.
        /// </summary>
        public int ApplyCompleteStatus { get; private set; }

        /// <summary>
        /// Restart outcome reported by the engine at ApplyComplete.
        /// </summary>
        public ApplyRestart ApplyRestartStatus { get; private set; }
        #endregion
    }
}
