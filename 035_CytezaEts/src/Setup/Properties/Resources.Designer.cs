namespace Cyteza.Ets.Setup.Properties {
    /// <summary>
    ///   The setup's texts (Properties/Resources.resx), looked up by key.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Cyteza.Ets.Setup.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string HintDifferentVersion {
            get {
                return ResourceManager.GetString("HintDifferentVersion", resourceCulture);
            }
        }

        internal static string InstallationStateCanceled {
            get {
                return ResourceManager.GetString("InstallationStateCanceled", resourceCulture);
            }
        }

        internal static string InstallationStateTitleAppliedInstall {
            get {
                return ResourceManager.GetString("InstallationStateTitleAppliedInstall", resourceCulture);
            }
        }

        internal static string InstallationStateTitleAppliedRepair {
            get {
                return ResourceManager.GetString("InstallationStateTitleAppliedRepair", resourceCulture);
            }
        }

        internal static string InstallationStateTitleAppliedUninstall {
            get {
                return ResourceManager.GetString("InstallationStateTitleAppliedUninstall", resourceCulture);
            }
        }

        internal static string InstallationStateTitleApplyingInstall {
            get {
                return ResourceManager.GetString("InstallationStateTitleApplyingInstall", resourceCulture);
            }
        }

        internal static string InstallationStateTitleApplyingRepair {
            get {
                return ResourceManager.GetString("InstallationStateTitleApplyingRepair", resourceCulture);
            }
        }

        internal static string InstallationStateTitleApplyingUninstall {
            get {
                return ResourceManager.GetString("InstallationStateTitleApplyingUninstall", resourceCulture);
            }
        }

        internal static string InstallationStateTitleDetectedAbsent {
            get {
                return ResourceManager.GetString("InstallationStateTitleDetectedAbsent", resourceCulture);
            }
        }

        internal static string InstallationStateTitleDetectedNewer {
            get {
                return ResourceManager.GetString("InstallationStateTitleDetectedNewer", resourceCulture);
            }
        }

        internal static string InstallationStateTitleDetectedPresent {
            get {
                return ResourceManager.GetString("InstallationStateTitleDetectedPresent", resourceCulture);
            }
        }

        internal static string InstallationStateTitleFailedInstall {
            get {
                return ResourceManager.GetString("InstallationStateTitleFailedInstall", resourceCulture);
            }
        }

        internal static string InstallationStateTitleFailedRepair {
            get {
                return ResourceManager.GetString("InstallationStateTitleFailedRepair", resourceCulture);
            }
        }

        internal static string InstallationStateTitleFailedUninstall {
            get {
                return ResourceManager.GetString("InstallationStateTitleFailedUninstall", resourceCulture);
            }
        }

        internal static string InstallationStateTitleInitializing {
            get {
                return ResourceManager.GetString("InstallationStateTitleInitializing", resourceCulture);
            }
        }

        internal static string InstallationStateTitleRebootRequired {
            get {
                return ResourceManager.GetString("InstallationStateTitleRebootRequired", resourceCulture);
            }
        }

        internal static string LaunchConditionsFail_General {
            get {
                return ResourceManager.GetString("LaunchConditionsFail_General", resourceCulture);
            }
        }

        internal static string LaunchConditionsFail_MsiVersion {
            get {
                return ResourceManager.GetString("LaunchConditionsFail_MsiVersion", resourceCulture);
            }
        }

        internal static string LaunchConditionsFail_SP {
            get {
                return ResourceManager.GetString("LaunchConditionsFail_SP", resourceCulture);
            }
        }

        internal static string LaunchConditionsFail_UnsupportedOS {
            get {
                return ResourceManager.GetString("LaunchConditionsFail_UnsupportedOS", resourceCulture);
            }
        }

        internal static string MessageBoxTitle {
            get {
                return ResourceManager.GetString("MessageBoxTitle", resourceCulture);
            }
        }

        internal static string NoUpdatableProductFound {
            get {
                return ResourceManager.GetString("NoUpdatableProductFound", resourceCulture);
            }
        }

        internal static string PackageInfo_Text_ETS6 {
            get {
                return ResourceManager.GetString("PackageInfo_Text_ETS6", resourceCulture);
            }
        }

        internal static string PackageInfo_Text_ETSCompatibilityComponents {
            get {
                return ResourceManager.GetString("PackageInfo_Text_ETSCompatibilityComponents", resourceCulture);
            }
        }

        internal static string PackageInfo_Text_VCRedist {
            get {
                return ResourceManager.GetString("PackageInfo_Text_VCRedist", resourceCulture);
            }
        }

        internal static string PackageInfo_Text_WebView2 {
            get {
                return ResourceManager.GetString("PackageInfo_Text_WebView2", resourceCulture);
            }
        }

        internal static string PackageInfo_Text_Windows_Installer {
            get {
                return ResourceManager.GetString("PackageInfo_Text_Windows_Installer", resourceCulture);
            }
        }

        internal static string PackageInfo_Text__NET_Framework_48 {
            get {
                return ResourceManager.GetString("PackageInfo_Text__NET_Framework_48", resourceCulture);
            }
        }

        internal static string PackageStateError {
            get {
                return ResourceManager.GetString("PackageStateError", resourceCulture);
            }
        }

        internal static string PackageStateExecuting {
            get {
                return ResourceManager.GetString("PackageStateExecuting", resourceCulture);
            }
        }

        internal static string PackageStateInstalled {
            get {
                return ResourceManager.GetString("PackageStateInstalled", resourceCulture);
            }
        }

        internal static string PackageStateNotInstalled {
            get {
                return ResourceManager.GetString("PackageStateNotInstalled", resourceCulture);
            }
        }

        internal static string PackageStateUpdate {
            get {
                return ResourceManager.GetString("PackageStateUpdate", resourceCulture);
            }
        }

        internal static string PromptCancel {
            get {
                return ResourceManager.GetString("PromptCancel", resourceCulture);
            }
        }

        internal static string PromptCloseEts {
            get {
                return ResourceManager.GetString("PromptCloseEts", resourceCulture);
            }
        }
    }
}
