/*
 * Holds one bootstrapper package's id, detected state and run flags, and turns them into a display
 * name, a state image path and a state text for the setup UI. The setters of State, Executing,
 * Uninstalling and Error each call OnPropertyChanged for themselves and for StateImage and
 * StateText, so bindings to the derived values refresh whenever an input changes. ExecuteComplete
 * handles a finished package run: it marks the package executed, clears Executing, sets Error from
 * the status and, on success, moves State to Absent or Present. For a Present package not yet
 * executed, the image and text ask the owning InstallationViewModel which related operation
 * applies.
 */
using System.ComponentModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Cyteza.Ets.Setup
{
    public class PackageInfo : PropertyNotifyBase
    {
        /// <summary>
        /// Owning view model; it is queried only for a Present package that has not been executed
        /// yet.
        /// </summary>
        private readonly InstallationViewModel _vm;
        [Localizable(false)]
        private readonly string _packageId;
        private PackageState _state;
        private bool _executing;
        private bool _uninstalling;
        private bool _error;
        /// <summary>
        /// Set only by ExecuteComplete; once true, a Present package shows as installed without
        /// checking for a related upgrade.
        /// </summary>
        private bool _executed;

        public PackageInfo(InstallationViewModel vm, [Localizable(false)] string packageId, PackageState state)
        {
            _vm = vm;
            _packageId = packageId;
            _state = state;
        }

        public string PackageId => _packageId;

        public PackageState State
        {
            get { return _state; }
            set
            {
                _state = value;
                OnPropertyChanged("State");
                OnPropertyChanged("StateImage");
                OnPropertyChanged("StateText");
            }
        }

        /// <summary>
        /// The first matching test wins: prefix tests for Msi, NetFx48 and vc_redist also catch
        /// longer ids such as "vc_redist.x64", while WebView2, ETS, ETS6 and
        /// ETSCompatibilityComponents must match exactly. The ETS text is filled with the model's
        /// friendly and full version, and any other id is shown as the raw id.
        /// </summary>
        public string Text
        {
            get
            {
                if (_packageId.StartsWith("Msi"))
                {
                    return Properties.Resources.PackageInfo_Text_Windows_Installer;
                }
                if (_packageId.StartsWith("NetFx48"))
                {
                    return Properties.Resources.PackageInfo_Text__NET_Framework_48;
                }
                if (_packageId.StartsWith("vc_redist"))
                {
                    return Properties.Resources.PackageInfo_Text_VCRedist;
                }
                if (_packageId.Equals("WebView2"))
                {
                    return Properties.Resources.PackageInfo_Text_WebView2;
                }
                if (_packageId.Equals("ETS") || _packageId.Equals("ETS6"))
                {
                    return string.Format(Properties.Resources.PackageInfo_Text_ETS6, EtsSetup.Model.FriendlyVersion, EtsSetup.Model.Version);
                }
                if (_packageId.Equals("ETSCompatibilityComponents"))
                {
                    return Properties.Resources.PackageInfo_Text_ETSCompatibilityComponents;
                }
                return _packageId;
            }
        }

        public bool CanCancel => true;

        /// <summary>
        /// Executing takes priority over Error, and Error over the package state. Example: a
        /// Present package not yet executed, with MajorUpgrade or MinorUpdate as its related
        /// operation, gets Update.png. Any PackageState other than Absent, Superseded or Present
        /// yields null.
        /// </summary>
        public string StateImage
        {
            get
            {
                if (Executing)
                {
                    return @"resources/Installing.png";
                }
                if (Error)
                {
                    return @"resources/Error.png";
                }
                switch (_state)
                {
                    case PackageState.Absent:
                    case PackageState.Superseded:
                        return @"resources/Absent.png";
                    case PackageState.Present:
                        if (_executed)
                        {
                            return @"resources/Installed.png";
                        }
                        var supportsRelatedInfo = _vm.GetRelatedPackageOperation(_packageId);
                        return supportsRelatedInfo == RelatedOperation.MajorUpgrade
                                   || supportsRelatedInfo == RelatedOperation.MinorUpdate
                                       ? @"resources/Update.png"
                                       : @"resources/Installed.png";
                }
                return null;
            }
        }

        /// <summary>
        /// Follows the same decision order as StateImage, so the text and the image always describe
        /// the same case; keep both in step when changing either one.
        /// </summary>
        public string StateText
        {
            get
            {
                if (Executing)
                {
                    return Properties.Resources.PackageStateExecuting;
                }
                if (Error)
                {
                    return Properties.Resources.PackageStateError;
                }
                switch (_state)
                {
                    case PackageState.Absent:
                    case PackageState.Superseded:
                        return Properties.Resources.PackageStateNotInstalled;
                    case PackageState.Present: {
                            if (_executed)
                            {
                                return Properties.Resources.PackageStateInstalled;
                            }
                            var supportsRelatedInfo = _vm.GetRelatedPackageOperation(_packageId);
                            return supportsRelatedInfo == RelatedOperation.MajorUpgrade
                                        || supportsRelatedInfo == RelatedOperation.MinorUpdate
                                            ? Properties.Resources.PackageStateUpdate
                                            : Properties.Resources.PackageStateInstalled;
                        }
                }
                return null;
            }
        }

        public bool Executing
        {
            get { return _executing; }
            set
            {
                _executing = value;
                OnPropertyChanged("Executing");
                OnPropertyChanged("StateImage");
                OnPropertyChanged("StateText");
            }
        }

        public bool Uninstalling
        {
            get { return _uninstalling; }
            set
            {
                _uninstalling = value;
                OnPropertyChanged("Uninstalling");
                OnPropertyChanged("StateImage");
                OnPropertyChanged("StateText");
            }
        }

        public bool Error
        {
            get { return _error; }
            set
            {
                _error = value;
                OnPropertyChanged("Error");
                OnPropertyChanged("StateImage");
                OnPropertyChanged("StateText");
            }
        }

        public override string ToString()
        {
            return $"{_packageId}={_state}";
        }

        public void ExecuteComplete(LaunchAction action, int status)
        {
            // Set before the Executing and Error setters raise notifications, so the StateImage
            // and StateText they refresh already see the executed flag.
            _executed = true;
            Executing = false;

            // Treats status as an HRESULT, where a negative value means failure. On failure State
            // keeps its detected value. Example: Uninstall with status 0 sets Error to false and
            // State to Absent, which shows the not-installed text.
            Error = !Hresult.Succeeded(status);
            if (!Error)
            {
                State = action == LaunchAction.Uninstall ? PackageState.Absent : PackageState.Present;
            }
        }
    }
}
