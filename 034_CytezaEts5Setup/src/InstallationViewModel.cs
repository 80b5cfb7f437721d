/*
 * Drives the installer window from the WiX bootstrapper engine. The constructor attaches handlers
 * to the engine's detect, plan, apply, progress and error events. Every handler first re-runs
 * itself on the view's dispatcher when a view exists and the call came from another thread.
 * Refresh checks the OS version and starts detection, and DetectComplete turns the collected
 * Upgrade, Downgrade and Installed flags into a State, planning an action itself for updates and
 * non-full display levels. Plan asks the model to plan, PlanComplete starts Apply, and
 * ApplyComplete sets the final state, closes or shuts down the UI outside full display, and clears
 * the download cache or schedules a restart.
 */
namespace Cyteza.Ets5.Setup
{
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

    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// View model bound by the setup window. Each property setter raises a change notification
    /// through the base class only when the value actually changes, except ErrorText.
    /// </summary>
    public class InstallationViewModel : PropertyNotifyBase
    {
        private readonly RootViewModel _root;
        /// <summary>
        /// Counts source-resolution attempts per package or container id. It is cleared at each
        /// ApplyBegin, so every apply starts with fresh retry counts.
        /// </summary>
        private readonly Dictionary<string, int> _downloadRetries;
        private bool _canceled;
        private bool _downgrade;
        private bool _upgrade;
        private bool _installed;
        private InstallationState _state;
        /// <summary>
        /// Set by Plan and reset by DetectBegin. Title uses it to choose between an action-specific
        /// failure title and the generic failure text.
        /// </summary>
        private bool _planAttempted;
        /// <summary>
        /// The last action passed to Plan. Title, TryAgainCommand, ExecutePackageBegin and
        /// ExecutePackageComplete all read it.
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
        private bool _cancelPending;
        /// <summary>
        /// Set when ApplyComplete runs and never reset in this class, so Install, Repair and
        /// Uninstall stay disabled after an apply finishes.
        /// </summary>
        private bool _applyComplete;
        private bool _eulaAcceptChecked;
        /// <summary>
        /// Computed lazily by RequiresElevation and then cached for the lifetime of the instance.
        /// </summary>
        private bool? _requiresElevation;
        private string _errorText;

        public InstallationViewModel(RootViewModel root)
        {
            _root = root;
            _downloadRetries = new Dictionary<string, int>();

            // Handlers are attached here, before Refresh calls Model.Detect, so the first detect
            // events already reach this instance. Nothing in this class detaches them.
            this.Model.Bootstrapper.DetectBegin += this.DetectBegin;
            this.Model.Bootstrapper.DetectRelatedBundle += this.DetectedRelatedBundle;
            this.Model.Bootstrapper.DetectPackageComplete += this.DetectedPackage;
            this.Model.Bootstrapper.DetectRelatedMsiPackage += this.DetectedRelatedMsiPackage;
            this.Model.Bootstrapper.DetectComplete += this.DetectComplete;
            this.Model.Bootstrapper.PlanPackageBegin += this.PlanPackageBegin;
            this.Model.Bootstrapper.PlanComplete += this.PlanComplete;
            this.Model.Bootstrapper.CacheAcquireProgress += this.ApplyCacheProgress;
            this.Model.Bootstrapper.ApplyBegin += this.ApplyBegin;
            this.Model.Bootstrapper.ExecutePackageBegin += this.ExecutePackageBegin;
            this.Model.Bootstrapper.ExecutePackageComplete += this.ExecutePackageComplete;
            this.Model.Bootstrapper.ExecuteProgress += this.ApplyExecuteProgress;
            this.Model.Bootstrapper.Progress += this.ApplyProgress;
            this.Model.Bootstrapper.ExecuteMsiMessage += this.ExecuteMsiMessage;
            this.Model.Bootstrapper.Error += this.ExecuteError;
            this.Model.Bootstrapper.ResolveSource += this.ResolveSource;
            this.Model.Bootstrapper.ApplyComplete += this.ApplyComplete;
        }

        /// <summary>
        /// Read through the root on each access, so it always reflects the model the root currently
        /// holds.
        /// </summary>
        public Model Model { get { return _root.Model; } }

        /// <summary>
        /// Filled by DetectedPackage with one entry per detected package. The execute handlers look
        /// entries up by PackageId.
        /// </summary>
        public ObservableCollection<PackageInfo> Packages { get { return _packages; } }

        /// <summary>
        /// Every progress and message handler reads this flag and answers the engine with Cancel
        /// once it is true. It is set by a confirmed cancel prompt or by an error carrying
        /// Win32Error.Cancelled.
        /// </summary>
        public bool Canceled
        {
            get { return _canceled; }
            set
            {
                if (_canceled != value)
                {
                    _canceled = value;
                    this.OnPropertyChanged("Canceled");
                }
            }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                if (_message != value)
                {
                    _message = value;
                    this.OnPropertyChanged("Message");
                }
            }
        }

        public int TotalProgress
        {
            get { return _totalProgress; }
            set
            {
                if (_totalProgress != value)
                {
                    _totalProgress = value;
                    this.OnPropertyChanged("TotalProgress");
                }
            }
        }

        public int CacheProgress
        {
            get { return _cacheProgress; }
            set
            {
                if (_cacheProgress != value)
                {
                    _cacheProgress = value;
                    this.OnPropertyChanged("CacheProgress");
                }
            }
        }

        public int ExecuteProgress
        {
            get { return _executeProgress; }
            set
            {
                if (_executeProgress != value)
                {
                    _executeProgress = value;
                    this.OnPropertyChanged("ExecuteProgress");
                }
            }
        }

        public bool Executing
        {
            get { return _executing; }
            set
            {
                if (_executing != value)
                {
                    _executing = value;
                    this.OnPropertyChanged("Executing");
                }
            }
        }

        public bool Downgrade
        {
            get { return _downgrade; }
            set
            {
                if (_downgrade != value)
                {
                    _downgrade = value;
                    this.OnPropertyChanged("Downgrade");
                }
            }
        }

        public bool Upgrade
        {
            get { return _upgrade; }
            set
            {
                if (_upgrade != value)
                {
                    _upgrade = value;
                    this.OnPropertyChanged("Upgrade");
                }
            }
        }

        public bool Installed
        {
            get { return _installed; }
            set
            {
                if (_installed != value)
                {
                    _installed = value;
                    this.OnPropertyChanged("Installed");
                }
            }
        }

        public bool EulaAcceptChecked
        {
            get { return _eulaAcceptChecked; }
            set
            {
                if (_eulaAcceptChecked != value)
                {
                    _eulaAcceptChecked = value;
                    this.OnPropertyChanged("EulaAcceptChecked");
                    // InstallCommand's predicate reads this flag, so WPF is asked to re-query
                    // command states. Without this, the Install button would keep its old enabled
                    // state after the box is ticked.
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        /// <summary>
        /// Set when the user asks to cancel during apply. ExecutePackageBegin consumes it at the
        /// next package start, prompting if needed, and then clears it.
        /// </summary>
        public bool CancelPending
        {
            get { return _cancelPending; }
            set
            {
                if (_cancelPending != value)
                {
                    _cancelPending = value;
                    this.OnPropertyChanged("CancelPending");
                }
            }
        }

        /// <summary>
        /// Builds a new small shield image on each read from the shell stock icon. It returns null
        /// on pre-Vista systems or if any step throws.
        /// </summary>
        public ImageSource ShieldIcon
        {
            get
            {
                ImageSource imgSource = null;
                if (Environment.OSVersion.Version.Major >= 6) // Vista and later.
                {
                    try
                    {
                        SHSTOCKICONINFO sii = new SHSTOCKICONINFO();
                        // The shell call requires cbSize to equal the marshaled structure size
                        // before it fills the remaining fields.
                        sii.cbSize = (UInt32)Marshal.SizeOf(typeof(SHSTOCKICONINFO));

                        // A failing HRESULT becomes an exception, which the empty catch below
                        // swallows so the getter yields null.
                        Marshal.ThrowExceptionForHR(SHGetStockIconInfo(SHSTOCKICONID.SIID_SHIELD, SHGSI.SHGSI_ICON | SHGSI.SHGSI_SMALLICON, ref sii));

                        imgSource = Imaging.CreateBitmapSourceFromHIcon(sii.hIcon, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

                        // Releases the native icon handle once the image source has been created
                        // from it.
                        DestroyIcon(sii.hIcon);
                    }
                    catch (Exception )
                    {
                    }
                }

                return imgSource;
            }
        }

        /// <summary>
        /// The shield is shown only when RequiresElevation is true, that is, when the process lacks
        /// administrator rights.
        /// </summary>
        public Visibility ShieldIconVisibility
        {
            get { return this.RequiresElevation ? Visibility.Visible : Visibility.Collapsed; }
        }

        public bool RequiresElevation
        {
            get
            {
                if (!_requiresElevation.HasValue)
                {
                    // Systems before major version 6 have no UAC, so elevation is never reported
                    // as needed there.
                    if (Environment.OSVersion.Version.Major < 6)
                    {
                        _requiresElevation = false;
                    }
                    else
                    {
                        // check to see if we are an administrator
                        WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                        // An administrator running with a filtered UAC token is reported as not in
                        // the role, so a non-elevated admin session also counts as requiring
                        // elevation.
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
        /// Enabled only while State is Applying and no cancel is already pending.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (null == _cancelCommand)
                {
                    _cancelCommand = new RelayCommand(
                        param =>
                        {
                            // When the running package allows cancelling, the user is asked now
                            // and a Yes marks the run canceled. Otherwise only CancelPending is
                            // set, and ExecutePackageBegin prompts at the next package start.
                            if (_canCancelDuringApply)
                            {
                                // Keeps the prompt result and the pending-flag update together for
                                // any other code that locks this instance.
                                lock (this)
                                {
                                    this.Canceled = this.PromptCancel();
                                    if (this.Canceled)
                                    {
                                        this.CancelPending = true;
                                    }
                                }
                            }
                            else
                            {
                                this.CancelPending = true;
                            }
                        },
                        param => _state == InstallationState.Applying && !CancelPending);
                }

                return _cancelCommand;
            }
        }

        /// <summary>
        /// Returns true without asking when no view exists. From another thread it re-invokes
        /// itself on the view's dispatcher so the message box appears on the UI thread, then
        /// returns whether the user chose Yes.
        /// </summary>
        private bool PromptCancel()
        {
            if (null == Ets5Setup.View)
            {
                return true;
            }

            // CheckAccess is true on the view's own thread, where the box can be shown directly.
            if (Ets5Setup.View.Dispatcher.CheckAccess())
            {
                return MessageBoxResult.Yes == System.Windows.MessageBox.Show(Ets5Setup.View, Setup.Properties.Resources.PromptCancel, Setup.Properties.Resources.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
            }

            // Dispatcher.Invoke returns the delegate's result as object, which is why the cast to
            // bool is needed.
            return (bool)Ets5Setup.View.Dispatcher.Invoke((Func<bool>)this.PromptCancel);
        }

        public ICommand RebootCommand
        {
            get
            {
                if (null == _rebootCommand)
                {
                    // Enabled only in RebootRequired. The engine object is cast to the
                    // bootstrapper application class to reach its Reboot method.
                    _rebootCommand = new RelayCommand(
                        param => ((Ets5Setup)this.Model.Bootstrapper).Reboot(),
                        param => _state == InstallationState.RebootRequired);
                }

                return _rebootCommand;
            }
        }

        public ICommand InstallCommand
        {
            get
            {
                if (null == _installCommand)
                {
                    // Requires the DetectedAbsent state, a ticked EULA box, and no finished apply.
                    _installCommand = new RelayCommand(
                        param => Plan(LaunchAction.Install),
                        param => _state == InstallationState.DetectedAbsent && EulaAcceptChecked && !_applyComplete);
                }

                return _installCommand;
            }
        }

        public ICommand RepairCommand
        {
            get
            {
                if (null == _repairCommand)
                {
                    // Repair is offered only for a detected installation of the same version. Any
                    // upgrade or downgrade relation disables it.
                    _repairCommand = new RelayCommand(
                        param => Plan(LaunchAction.Repair),
                        param => _state == InstallationState.DetectedPresent && !this.Upgrade && !this.Downgrade && !_applyComplete);
                }

                return _repairCommand;
            }
        }

        public ICommand UninstallCommand
        {
            get
            {
                if (null == _uninstallCommand)
                {
                    // Depends on the Installed flag rather than on a particular state, so
                    // uninstall stays available in any non-applying state, such as Failed, as long
                    // as the product was detected and no apply has finished.
                    _uninstallCommand = new RelayCommand(
                        param => this.Plan(LaunchAction.Uninstall),
                        param => Installed && State != InstallationState.Applying && !_applyComplete);
                }

                return _uninstallCommand;
            }
        }

        public ICommand TryAgainCommand
        {
            get
            {
                if (null == _tryAgainCommand)
                {
                    // Would re-plan the last action, but its predicate returns false, so command
                    // sources bound to it stay disabled.
                    _tryAgainCommand = new RelayCommand(
                        param => this.Plan(_plannedAction),
                        param => false);
                }

                return _tryAgainCommand;
            }
        }

        /// <summary>
        /// Title is derived from the state, so it is notified along with State. Commands are
        /// re-queried because their predicates test the state.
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

                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        /// <summary>
        /// Maps State to a resource string, using the planned action for the Applying, Applied and
        /// failure states. For example, Failed after Plan(Repair) without a cancel gives the repair
        /// failure title. Failed reached during detection, when no plan was attempted, gives the
        /// generic failure text.
        /// </summary>
        public string Title
        {
            get
            {
                switch (_state)
                {
                    case InstallationState.Initializing:
                        return Properties.Resources.InstallationStateTitleInitializing;
                    case InstallationState.DetectedPresent:
                        return Properties.Resources.InstallationStateTitleDetectedPresent;
                    case InstallationState.DetectedDifferentVersion:
                        return Properties.Resources.InstallationStateTitleDetectedNewer;
                    case InstallationState.DetectedAbsent:
                        // Formats the model's friendly version into the title.
                        return string.Format(Properties.Resources.InstallationStateTitleDetectedAbsent, _root.Model.FriendlyVersion);
                    case InstallationState.Applying:
                        switch (_plannedAction)
                        {
                            case LaunchAction.Install:
                                return Properties.Resources.InstallationStateTitleApplyingInstall;
                            case LaunchAction.Repair:
                                return Properties.Resources.InstallationStateTitleApplyingRepair;
                            case LaunchAction.Uninstall:
                                return Properties.Resources.InstallationStateTitleApplyingUninstall;
                            default:
                                return "Unexpected action state";
                        }
                    case InstallationState.Applied:
                        switch (_plannedAction)
                        {
                            case LaunchAction.Install:
                                return Properties.Resources.InstallationStateTitleAppliedInstall;
                            case LaunchAction.Repair:
                                return Properties.Resources.InstallationStateTitleAppliedRepair;
                            case LaunchAction.Uninstall:
                                return Properties.Resources.InstallationStateTitleAppliedUninstall;
                            default:
                                return "Unexpected action state";
                        }
                    case InstallationState.Failed:
                    // NoLicense shares the failure titles, so a refused update shows the install
                    // failure title unless the run was canceled.
                    case InstallationState.NoLicense:
                        // A cancel takes precedence over any action-specific failure title.
                        if (Canceled)
                        {
                            return Properties.Resources.InstallationStateCanceled;
                        }
                        if (_planAttempted)
                        {
                            switch (_plannedAction)
                            {
                                case LaunchAction.Install:
                                    return Properties.Resources.InstallationStateTitleFailedInstall;
                                case LaunchAction.Repair:
                                    return Properties.Resources.InstallationStateTitleFailedRepair;
                                case LaunchAction.Uninstall:
                                    return Properties.Resources.InstallationStateTitleFailedUninstall;
                                default:
                                    return "Unexpected action state";
                            }
                        }
                        return "Unexpected failure";
                    case InstallationState.RebootRequired:
                        return Properties.Resources.InstallationStateTitleRebootRequired;
                    default:
                        return "Unknown view model state";
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this raises a notification on every assignment, even when
        /// the text is unchanged.
        /// </summary>
        public string ErrorText
        {
            get { return _errorText; }
            set
            {
                _errorText = value;
                this.OnPropertyChanged("ErrorText");
            }
        }

        /// <summary>
        /// Entry point for detection. If the launch checks fail, it records InvalidFunction as the
        /// apply status and moves to Failed without detecting. Otherwise it clears the cancel flags
        /// and starts engine detection, whose events arrive in the handlers below.
        /// </summary>
        public void Refresh()
        {
            if (!VerifyLaunchConditions())
            {
                ApplyCompleteStatus = Win32Error.InvalidFunction;
                State = InstallationState.Failed;
                // Keeps any specific message already set by the OS check and falls back to the
                // general text only when none was set.
                if (string.IsNullOrEmpty(ErrorText))
                {
                    ErrorText = Properties.Resources.LaunchConditionsFail_General;
                }

                // Exit now
                if (Ets5Setup.View != null && Display.Passive == Model.Display)
                {
                    // Only passive display closes the window after a failed launch check. In full
                    // display the Failed state stays visible to the user.
                    Ets5Setup.View.Dispatcher.Invoke((Action)(() => Ets5Setup.View.Close()));
                }
            }
            else
            {
                // Clears cancel flags left from an earlier run before detection starts again.
                this.Canceled = false;
                this.CancelPending = false;
                this.Model.Detect();
            }
        }

        /// <summary>
        /// The launch checks consist of the OS version check. A false result leaves whatever
        /// ErrorText that check set.
        /// </summary>
        private bool VerifyLaunchConditions()
        {
            if (!VerifyOSVersion())
            {
                return false;
            }

            return true;
        }

        // Validates that the client machine has the minimum OS in place and gives detailed error dialog if not.
        private bool VerifyOSVersion()
        {
            OSVERSIONINFOEX osVersion = new OSVERSIONINFOEX();
            // GetVersionEx requires the size field to be set before the call.
            osVersion.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));

            // Try do to OS detection. This means Kernel32.dll is there and this really
            // shouldn't fail. But never say never.
            if (!GetVersionEx(ref osVersion))
            {
                // A failed query sets no ErrorText, so Refresh falls back to the general
                // launch-condition message.
                return false;
            }

            // Windows 7 or Windows Server 2008 R2.
            if ((osVersion.dwMajorVersion == 6) && (osVersion.dwMinorVersion == 1))
            {
                // NT_WORKSTATION indicates we are running Windows 7.
                if (osVersion.wProductType == VER_NT_WORKSTATION)
                {
                    // Windows 7 needs at least Service Pack 1, so wServicePackMajor 0 fails here
                    // with the service pack message.
                    if (!VerifyServicePack(osVersion, 1, "Windows 7"))
                    {
                        return false;
                    }
                }
                else // NT_SERVER indicates we are running Windows Server 2008 R2.
                {
                    // Any product type other than workstation takes this server branch, including
                    // a domain controller.
                    if (!VerifyServicePack(osVersion, 1, "Windows Server 2008 R2"))
                    {
                        return false;
                    }
                }

                // Reaching this point means the service pack check passed.
                return true;
            }

            // Windows 8 or Windows Server 2012.
            if ((osVersion.dwMajorVersion == 6) && (osVersion.dwMinorVersion == 2))
            {
                return true; // no service pack needed - can't hardly get one.
            }

            // Windows 8.1 or Windows Server 2012 R2
            if ((osVersion.dwMajorVersion == 6) && (osVersion.dwMinorVersion == 3))
            {
                return true; // no service pack needed - can't hardly get one.
            }

            // Windows 10 or Windows Server 2016 or Windows Server 2019
            if (osVersion.dwMajorVersion == 10)
            {
                // On Windows 8.1 and later, GetVersionEx reports only versions the process
                // manifest declares support for and otherwise reports 6.2. That result is accepted
                // by the Windows 8 branch above.
                return true; // no service pack needed - can't hardly get one.
            }

            // Any other unsupported versions of Windows.
            ErrorText = string.Format(Properties.Resources.LaunchConditionsFail_UnsupportedOS);

            // Versions below 6.1, for example major 6 minor 0, and any major other than 6 or 10
            // end here with the unsupported-OS message.
            return false;
        }

        // Validates that the client OS has at least the supplied service pack or newer.
        private bool VerifyServicePack(OSVERSIONINFOEX osVersionInfo, Int16 minSp, [Localizable(false)] string osName)
        {
            // Example: with minSp 1, a Windows 7 system reporting wServicePackMajor 0 fails, while
            // 1 or higher passes.
            if (osVersionInfo.wServicePackMajor < minSp)
            {
                // The resource text receives minSp and osName as its two format arguments.
                ErrorText = string.Format(Properties.Resources.LaunchConditionsFail_SP, minSp, osName);
                return false;
            }

            return true;
        }

        // Validates that the client has the minimum Windows Installer version necessary.
        private bool VerifyInstallerVersion()
        {
            DLLVERSIONINFO dvi = new DLLVERSIONINFO();
            dvi.cbSize = Marshal.SizeOf(typeof(DLLVERSIONINFO));

            MsiDllGetVersion(ref dvi);

            // Accepts Windows Installer 4.5 and newer. For example, 5.0 passes the first test and
            // 4.5 the second, while 4.0 or 3.1 fall through to the error text.
            if (dvi.dwMajorVersion > 4)
            {
                return true;
            }
            else if (dvi.dwMajorVersion == 4 && dvi.dwMinorVersion >= 5)
            {
                return true;
            }

            ErrorText = Properties.Resources.LaunchConditionsFail_MsiVersion;

            return false;
        }

        /// <summary>
        /// Opens License.rtf from the running assembly's folder. If GetDirectoryName returns null,
        /// nothing is opened.
        /// </summary>
        private void LaunchLicense()
        {
            string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (dir != null)
            {
                Ets5Setup.LaunchUrl(Path.Combine(dir, "License.rtf"));
            }
        }

        /// <summary>
        /// Common start for install, repair and uninstall. It stops while the application process
        /// is running, records the action, and rejects an update with missing prerequisites as
        /// NoLicense. Otherwise it enters Applying and asks the engine to plan, and PlanComplete
        /// continues from there.
        /// </summary>
        private void Plan(LaunchAction action)
        {
            // PromptCloseEts5 returns true only when no view exists. Runs without a view proceed,
            // while interactive runs stop after the warning.
            if (this.IsEts5Running() && !this.PromptCloseEts5())
            {
                return; // cannot proceed, as ETS5 cannot get closed
            }

            // Set before the license check, so a NoLicense result still gets an action-specific
            // title.
            _planAttempted = true;
            _plannedAction = action;
            this.Canceled = false;
            this.CancelPending = false;
            // If this is update-only, validate the prerequisites.
            if (this.Model.IsUpdate && LaunchAction.Install == action)
            {
                // Update-only sometimes requires a license to already exist.
                if (!UpdateHelper.ValidateUpdatePrerequisites(this.Model))
                {
                    // Returns before any plan is requested, so the engine does not move on to
                    // apply and the NoLicense state remains.
                    ErrorText = Properties.Resources.UpdateNoLicense;
                    this.State = InstallationState.NoLicense;
                    return;
                }
            }

            // Entering Applying before planning enables CancelCommand and disables the other
            // action commands while the engine plans.
            this.State = InstallationState.Applying;
            this.Model.Plan(_plannedAction);
        }

        /// <summary>
        /// Enumerates every running process on each call and compares names case-insensitively
        /// against the three listed names.
        /// </summary>
        private bool IsEts5Running()
        {
            return System.Diagnostics.Process.GetProcesses().Any(e =>
                e.ProcessName.Equals("ETS5", StringComparison.OrdinalIgnoreCase) ||
                e.ProcessName.Equals("ETS5N", StringComparison.OrdinalIgnoreCase) ||
                e.ProcessName.Equals("ETS5C", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// With a view, it shows an OK-only warning on the UI thread and reports false, so Plan
        /// stops. The user must close the application and start the action again.
        /// </summary>
        private bool PromptCloseEts5()
        {
            if (null == Ets5Setup.View)
            {
                return true;
            }

            if (Ets5Setup.View.Dispatcher.CheckAccess())
            {
                MessageBox.Show(Ets5Setup.View, Setup.Properties.Resources.PromptCloseEts5, Setup.Properties.Resources.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false; // ... since MessageBoxButton.OK is only way to dismiss
            }

            // Runs itself on the view's thread and unboxes the result returned by Invoke.
            return (bool)Ets5Setup.View.Dispatcher.Invoke((Func<bool>)this.PromptCloseEts5);
        }

        /// <summary>
        /// The marshaling prologue here repeats in every engine handler. Engine callbacks can
        /// arrive off the UI thread, and bound properties must change on the view's dispatcher.
        /// With no view, the handler runs on the calling thread.
        /// </summary>
        private void DetectBegin(object sender, DetectBeginEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.DetectBegin(sender, e)));
                return;
            }

            // Resets to Initializing and clears the plan marker, so failures during detection show
            // the generic failure title.
            this.State = InstallationState.Initializing;
            _planAttempted = false;
        }

        private void DetectedRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.DetectedRelatedBundle(sender, e)));
                return;
            }

            // DetectComplete tests Downgrade before anything else, so a downgrade relation
            // outweighs any upgrade relation seen alongside it.
            if (RelatedOperation.Downgrade == e.Operation)
            {
                this.Downgrade = true;
            }
            else if (RelatedOperation.MajorUpgrade == e.Operation || RelatedOperation.MinorUpdate == e.Operation)
            {
                this.Upgrade = true;
            }
        }

        /// <summary>
        /// Adds a PackageInfo for every detected package. The Installed flag is taken only from the
        /// package whose id matches the literal below, and only when no upgrade or downgrade
        /// relation was seen before it.
        /// </summary>
        private void DetectedPackage(object sender, DetectPackageCompleteEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.DetectedPackage(sender, e)));
                return;
            }

            if (IsPackageApplicable(e.PackageId))
            {
                _packages.Add(new PackageInfo(this, e.PackageId, e.State));

                if (e.PackageId.Equals("ETS5", StringComparison.Ordinal))
                {
                    // Depends on the relation events arriving before this completion event. When
                    // either flag is set, Installed stays false, so an older or newer copy is not
                    // treated as the present version.
                    if (this.Upgrade == false && this.Downgrade == false)
                    {
                        this.Installed = e.State == PackageState.Present;
                    }
                }
            }
        }

        private void DetectedRelatedMsiPackage(object sender, DetectRelatedMsiPackageEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.DetectedRelatedMsiPackage(sender, e)));
                return;
            }

            // Only the main package's relations change the Upgrade and Downgrade flags, but every
            // package's operation is recorded below.
            if (e.PackageId.Equals("ETS5", StringComparison.Ordinal))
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

            // A later event for the same id overwrites the earlier operation.
            _relatedOperations[e.PackageId] = e.Operation;
        }

        /// <summary>
        /// Returns true for every id, so DetectedPackage adds a row for every detected package.
        /// </summary>
        private bool IsPackageApplicable(string packageId)
        {
            return true;
        }

        /// <summary>
        /// An id with no recorded relation yields RelatedOperation.None instead of throwing.
        /// </summary>
        public RelatedOperation GetRelatedPackageOperation(string packageId)
        {
            if (!_relatedOperations.TryGetValue(packageId, out RelatedOperation operation))
            {
                return RelatedOperation.None;
            }
            return operation;
        }

        private readonly Dictionary<string, RelatedOperation> _relatedOperations = new Dictionary<string, RelatedOperation>();

        /// <summary>
        /// Chooses the post-detection state in priority order: a requested uninstall, then
        /// downgrade, installed, update, non-interactive fresh install, and finally the interactive
        /// absent state. A failed detection status gives Failed. When a plan action results, it is
        /// planned immediately.
        /// </summary>
        private void DetectComplete(object sender, DetectCompleteEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.DetectComplete(sender, e)));
                return;
            }

            LaunchAction planAction = LaunchAction.Unknown;
            // A requested uninstall always shows DetectedPresent. Outside full display it is
            // planned without user input.
            if (LaunchAction.Uninstall == this.Model.Action)
            {
                this.State = InstallationState.DetectedPresent;

                if (Display.Full != this.Model.Display)
                {
                    planAction = LaunchAction.Uninstall;
                }
            }
            else if (Hresult.Succeeded(e.Status))
            {
                // Example: with a newer version installed, Downgrade is set, so the user sees
                // DetectedDifferentVersion with a hint, and Install and Repair stay disabled.
                if (this.Downgrade)
                {
                    this.State = InstallationState.DetectedDifferentVersion;
                    this.ErrorText = string.Format(Properties.Resources.HintDifferentVersion, this.Model.FriendlyVersion);
                }
                else if (this.Installed)
                {
                    this.State = InstallationState.DetectedPresent;
                }
                else if (this.Model.IsUpdate)
                {
                    // An update proceeds only when an older installation to upgrade was found, and
                    // then the EULA counts as accepted.
                    if (this.Upgrade)
                    {
                        this.EulaAcceptChecked = true;
                        planAction = LaunchAction.Install;
                    }
                    else
                    {
                        this.ErrorText = string.Format(Properties.Resources.NoUpdatableProductFound, this.Model.FriendlyVersion);
                        this.State = InstallationState.Failed;
                    }
                }
                else if (Display.Full != this.Model.Display)
                {
                    // Non-full display levels skip the EULA page by setting the flag and planning
                    // the install directly.
                    this.EulaAcceptChecked = true;
                    planAction = LaunchAction.Install;
                }
                else
                {
                    this.State = InstallationState.DetectedAbsent;
                }
            }
            else
            {
                this.State = InstallationState.Failed;
            }

            // Logged before planning starts, so the logged state is the detection result rather
            // than Applying.
            this.Model.LogFormat(LogLevel.Standard, "DetectComplete, resulting state: {0}, DisplayLevel={1}" ,this.State, this.Model.Display);

            // Unknown means no automatic action applies and the user picks one through the
            // commands.
            if (LaunchAction.Unknown != planAction)
            {
                this.Model.LogFormat(LogLevel.Standard, "Planning action {0}" , planAction);
                this.Plan(planAction);
            }
        }

        private void PlanPackageBegin(object sender, PlanPackageBeginEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.PlanPackageBegin(sender, e)));
                return;
            }

            // The package named by the engine variable MbaNetfxPackageId gets RequestState.None,
            // so planning leaves it out. If the variable is unset, no package is changed.
            string package = this.Model.GetStringVariable("MbaNetfxPackageId");
            if (null != package && e.PackageId.Equals(package, StringComparison.Ordinal))
            {
                e.State = RequestState.None;
            }
        }

        private void PlanComplete(object sender, PlanCompleteEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.PlanComplete(sender, e)));
                return;
            }

            // If planning was successful, begin applying changes. Otherwise there was
            // an error planning, display it in the UI.
            if (Hresult.Succeeded(e.Status))
            {
                this.State = InstallationState.Applying;
                // Apply is requested only after successful planning. Its progress and completion
                // come back through the apply handlers below.
                this.Model.Apply();
            }
            else
            {
                // When planning fails, the state goes straight to Failed and Apply is not
                // requested.
                this.State = InstallationState.Failed;
            }
        }

        private void ApplyBegin(object sender, ApplyBeginEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ApplyBegin(sender, e)));
                return;
            }

            // Executing stays true until ApplyComplete, and retry counts start fresh for this
            // apply.
            this.Executing = true;
            _downloadRetries.Clear();
        }

        private void ApplyProgress(object sender, ProgressEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ApplyProgress(sender, e)));
                return;
            }

            this.TotalProgress = e.OverallPercentage;
            // Setting Result on the event args is how the handler answers the engine. Once
            // Canceled is set, every progress callback returns Cancel, which carries a confirmed
            // cancel to the engine.
            e.Result = this.Canceled ? Result.Cancel : Result.Ok;
        }

        private void ApplyCacheProgress(object sender, CacheAcquireProgressEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ApplyCacheProgress(sender, e)));
                return;
            }

            // Tracks download and cache progress separately from execute progress.
            this.CacheProgress = e.OverallPercentage;
            e.Result = this.Canceled ? Result.Cancel : Result.Ok;
        }

        /// <summary>
        /// Runs at each package start. It turns a pending cancel into a decision by prompting once
        /// and refuses the package when canceled or when a reboot is already required. Otherwise it
        /// marks the package's row as executing and records whether that package can be cancelled.
        /// </summary>
        private void ExecutePackageBegin(object sender, ExecutePackageBeginEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ExecutePackageBegin(sender, e)));
                return;
            }

            if (this.CancelPending)
            {
                // Skips the prompt when CancelCommand already obtained a Yes.
                if (!this.Canceled)
                {
                    this.Canceled = this.PromptCancel();
                }

                // Cleared either way, so after a No answer the run continues and CancelCommand
                // becomes available again.
                this.CancelPending = false;
            }

            if (this.Canceled)
            {
                e.Result = Result.Cancel;
            }
            else if (InstallationState.RebootRequired == this.State)
            {
                // Refuses further packages while the state says a reboot is required.
                e.Result = Result.Cancel;
            }
            else
            {
                // FirstOrDefault returns null when detection produced no row for this id.
                var packageInfo = _packages.FirstOrDefault(p => p.PackageId == e.PackageId);
                if (null != packageInfo)
                {
                    // Lets the package row show uninstall rather than install progress.
                    packageInfo.Uninstalling = LaunchAction.Uninstall == _plannedAction;
                    packageInfo.Executing = true;
                    // Decides how the next CancelCommand behaves: true means prompt immediately,
                    // false means defer to the next package start. Packages without a row are
                    // treated as not cancellable.
                    _canCancelDuringApply = packageInfo.CanCancel;
                }
                else
                {
                    _canCancelDuringApply = false;
                }
            }
        }

        private void ExecutePackageComplete(object sender, ExecutePackageCompleteEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ExecutePackageComplete(sender, e)));
                return;
            }

            var packageInfo = _packages.FirstOrDefault(p => p.PackageId == e.PackageId);
            if (null != packageInfo)
            {
                // Passes the planned action and the HRESULT so the row can show success or failure
                // for that action.
                packageInfo.ExecuteComplete(_plannedAction, e.Status);
            }
        }

        private void ApplyExecuteProgress(object sender, ExecuteProgressEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ApplyExecuteProgress(sender, e)));
                return;
            }

            // Shows execute progress separately from cache progress, and answers with the cancel
            // flag like the other progress handlers.
            this.ExecuteProgress = e.OverallPercentage;
            e.Result = this.Canceled ? Result.Cancel : Result.Ok;
        }

        /// <summary>
        /// Records and shows an engine error unless the run is already canceled. A Win32 cancelled
        /// code coming from a package marks the run canceled instead. The reply is Cancel when
        /// canceled, otherwise Ok.
        /// </summary>
        private void ExecuteError(object sender, Microsoft.Tools.WindowsInstallerXml.Bootstrapper.ErrorEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ExecuteError(sender, e)));
                return;
            }

            if (!this.Canceled)
            {
                if (e.ErrorCode == Win32Error.Cancelled) // handle when cancellation was caused by a child program
                {
                    this.Canceled = true;
                }
                else
                {
                    this.Message = e.ErrorMessage;
                    if (string.IsNullOrEmpty(this.Message))
                    {
                        // Builds an HRESULT when the engine gave no message. A code with the high
                        // bit set is used as is. Otherwise its low 16 bits go into a failure code
                        // with the Win32 facility, so error 5 becomes 0x80070005, whose system
                        // message text then fills Message.
                        int hr = ((e.ErrorCode & 0x80000000) != 0) ? e.ErrorCode : (unchecked((int)0x80070000) | (e.ErrorCode & 0xFFFF));
                        this.Message = Marshal.GetExceptionForHR(hr).Message;
                    }

                    if (Display.Full == this.Model.Display)
                    {
                        // Only full display shows the error, in a modal box on the application
                        // dispatcher. Invoke blocks this handler until the box is dismissed.
                        Ets5Setup.Dispatcher.Invoke((Action)(() => System.Windows.MessageBox.Show(Ets5Setup.View, this.Message, Setup.Properties.Resources.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error)));
                    }
                }
            }

            e.Result = this.Canceled ? Result.Cancel : Result.Ok;
        }

        private void ExecuteMsiMessage(object sender, ExecuteMsiMessageEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ExecuteMsiMessage(sender, e)));
                return;
            }

            // The latest MSI message text replaces the status line.
            this.Message = e.Message;
            e.Result = this.Canceled ? Result.Cancel : Result.Ok;
        }

        /// <summary>
        /// Tries the download source up to three times per package or container, then answers Ok.
        /// Example: the first three calls see attempts 0, 1 and 2 and return Download, and the
        /// fourth sees 3 and returns Ok. An empty DownloadSource returns Ok at once.
        /// </summary>
        private void ResolveSource(object sender, ResolveSourceEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ResolveSource(sender, e)));
                return;
            }

            // For an id seen for the first time, TryGetValue leaves attempts at 0.
            _downloadRetries.TryGetValue(e.PackageOrContainerId, out int attempts);
            _downloadRetries[e.PackageOrContainerId] = attempts + 1;

            e.Result = attempts < 3 && !String.IsNullOrEmpty(e.DownloadSource) ? Result.Download : Result.Ok;
        }

        /// <summary>
        /// Final step of an apply. It records the status and the restart request, then picks
        /// RebootRequired, Applied or Failed. Outside full display it closes the window (passive)
        /// or ends the dispatcher (other levels), then clears the download cache or schedules a
        /// restart after a successful update.
        /// </summary>
        private void ApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            if (null != Ets5Setup.View && !Ets5Setup.View.Dispatcher.CheckAccess())
            {
                Ets5Setup.View.Dispatcher.Invoke((Action)(() => this.ApplyComplete(sender, e)));
                return;
            }

            this.Executing = false;
            this.ApplyCompleteStatus = e.Status;
            this.ApplyRestartStatus = e.Restart;

            // A required restart takes precedence over both success and failure.
            if (e.Restart == ApplyRestart.RestartRequired)
            {
                this.State = InstallationState.RebootRequired;
            }
            else if (this.State != InstallationState.NoLicense)
            {
                // A NoLicense state is kept rather than overwritten with Applied or Failed.
                this.State = Hresult.Succeeded(e.Status) ? InstallationState.Applied : InstallationState.Failed;
            }

            // From this point on, Install, Repair and Uninstall stay disabled.
            _applyComplete = true;
            if (Display.Full != Model.Display)
            {
                if (Display.Passive == Model.Display)
                {
                    Model.Log(LogLevel.Verbose, "Automatically closing the window for non-interactive install");
                    // BeginInvoke queues the close, so this handler finishes before the window
                    // goes away.
                    Ets5Setup.Dispatcher.BeginInvoke((Action)(() => Ets5Setup.View.Close()));
                }
                else
                {
                    // Display levels other than full and passive end the dispatcher loop without
                    // closing the window first.
                    Ets5Setup.Dispatcher.InvokeShutdown(); // Automatically close the application
                }
            }

            // Clean up the download cache, as it is no longer needed
            if (!Model.IsUpdate)
            {
                // Runs for every outcome of a non-update package, including Failed and
                // RebootRequired.
                Cyteza.Ets5.Setup.Model.ClearDownloadCache();
            }

            if (Model.IsUpdate && this.State == InstallationState.Applied)
            {
                // Only after a successful update, not after a failed update or one that needs a
                // reboot.
                Cyteza.Ets5.Setup.Model.ScheduleETSRestart(true);
            }
        }

        /// <summary>
        /// Engine HRESULT of the last apply, or InvalidFunction when Refresh found the launch
        /// checks failing.
        /// </summary>
        public int ApplyCompleteStatus { get; private set; }

        /// <summary>
        /// Restart request reported by the last ApplyComplete.
        /// </summary>
        public ApplyRestart ApplyRestartStatus { get; private set; }

        private readonly ObservableCollection<PackageInfo> _packages = new ObservableCollection<PackageInfo>();

        /// <summary>
        /// Starts true, so a cancel requested before the first package begins is prompted for
        /// immediately. ExecutePackageBegin updates it at each package start.
        /// </summary>
        private bool _canCancelDuringApply = true;

        /// <summary>
        /// Buffer length for the stock icon path field.
        /// </summary>
        private const int MAX_PATH = 260;

        /// <summary>
        /// Mirrors the native DLLVERSIONINFO layout, and cbSize must hold its size before
        /// DllGetVersion is called.
        /// </summary>
        private struct DLLVERSIONINFO
        {
            public int cbSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformID;
        }

        /// <summary>
        /// Product type values from the OS version structure. VerifyOSVersion compares wProductType
        /// against the workstation value.
        /// </summary>
        private const int VER_NT_WORKSTATION = 1;
        private const int VER_NT_SERVER = 3;
        private const int SM_SERVERR2 = 89;

        /// <summary>
        /// Without a CharSet, the structure and the GetVersionEx import both default to ANSI. The
        /// 128-character ByValTStr field is therefore marshaled as 128 bytes, matching the ANSI
        /// entry point.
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
            /// <summary>
            /// Service pack major number compared by VerifyServicePack.
            /// </summary>
            public Int16 wServicePackMajor;
            public Int16 wServicePackMinor;
            public Int16 wSuiteMask;
            /// <summary>
            /// Compared with VER_NT_WORKSTATION to tell client editions from server editions.
            /// </summary>
            public byte wProductType;
            public byte wReserved;
        }

        /// <summary>
        /// Flag values for the stock icon call, combined with OR. ICON plus SMALLICON requests a
        /// small icon handle, and since LARGEICON is zero, a large icon is the default when
        /// SMALLICON is absent.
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
        };

#pragma warning disable 0169
        /// <summary>
        /// Shell stock icon identifiers accepted by SHGetStockIconInfo.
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
        };

        /// <summary>
        /// Unicode layout, so the path buffer holds MAX_PATH wide characters. cbSize must equal the
        /// marshaled size of this layout.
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
        };

        /// <summary>
        /// Returns an HRESULT, which ShieldIcon checks through ThrowExceptionForHR.
        /// </summary>
        [DllImport("Shell32.dll", EntryPoint = "SHGetStockIconInfo")]
        private static extern int SHGetStockIconInfo(SHSTOCKICONID siid, SHGSI uFlags, ref SHSTOCKICONINFO psii);

        /// <summary>
        /// Releases the icon handle returned in SHSTOCKICONINFO.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// Fills the structure passed by reference, and a false return means the query failed.
        /// </summary>
        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

        [DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int smIndex);

        [DllImport("msi.dll", CharSet = CharSet.Unicode)]
        private static extern int MsiGetProductInfo(string product, string property, [Out] StringBuilder valueBuf, ref int len);

        /// <summary>
        /// Binds DllGetVersion exported by msi.dll, which reports the Windows Installer version
        /// into the structure.
        /// </summary>
        [DllImport("msi.dll", EntryPoint = "DllGetVersion")]
        private static extern int MsiDllGetVersion(ref DLLVERSIONINFO dllVersionInfo);
    }
}
