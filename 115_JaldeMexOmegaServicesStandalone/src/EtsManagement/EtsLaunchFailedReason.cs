/*
 * Reasons carried by EtsLaunchFailedException; EtsManager raises the installation, uninstallation,
 * missing-file, canceled and timed-out values.
 */
namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    public enum EtsLaunchFailedReason
    {
        None,
        ApplicationInstallationFailed,
        ApplicationUninstallationFailed,
        ApplicationFileIsMissing,
        ConnectionToRemoteConfigurationApplicationFailed,
        OperationCanceled,
        TimedOut,
        EtsIsNotInstalled
    }
}
