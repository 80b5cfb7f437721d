// Strongly typed access to the Resources_Panel strings (their .resx ships beside this file).
namespace JaldeMex.Omega.UI.Dali.Resources
{
    public class Resources_Panel
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.UI.Dali.Resources.Resources_Panel", typeof(Resources_Panel).Assembly));

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string errDisablingLightBlinking => ResourceManager.GetString("errDisablingLightBlinking", resourceCulture);

        public static string errDisablingLightGroupBlinking => ResourceManager.GetString("errDisablingLightGroupBlinking", resourceCulture);

        public static string errDownloadingDeviceConfiguration => ResourceManager.GetString("errDownloadingDeviceConfiguration", resourceCulture);

        public static string errEnablingLightBlinking => ResourceManager.GetString("errEnablingLightBlinking", resourceCulture);

        public static string errEnablingLightGroupBlinking => ResourceManager.GetString("errEnablingLightGroupBlinking", resourceCulture);

        public static string errNewInstallationProcess => ResourceManager.GetString("errNewInstallationProcess", resourceCulture);

        public static string errPostInstallationProcess => ResourceManager.GetString("errPostInstallationProcess", resourceCulture);

        public static string errSaving => ResourceManager.GetString("errSaving", resourceCulture);

        public static string errTitleError => ResourceManager.GetString("errTitleError", resourceCulture);

        public static string errTurningOffLight => ResourceManager.GetString("errTurningOffLight", resourceCulture);

        public static string errTurningOffLightGroup => ResourceManager.GetString("errTurningOffLightGroup", resourceCulture);

        public static string errTurningOnLight => ResourceManager.GetString("errTurningOnLight", resourceCulture);

        public static string errTurningOnLightGroup => ResourceManager.GetString("errTurningOnLightGroup", resourceCulture);

        public static string errUploadingDeviceConfiguration => ResourceManager.GetString("errUploadingDeviceConfiguration", resourceCulture);

        public static string txtChannel => ResourceManager.GetString("txtChannel", resourceCulture);

        public static string txtChannelGettingDeviceConfiguration => ResourceManager.GetString("txtChannelGettingDeviceConfiguration", resourceCulture);

        public static string txtChannelGettingDevicesState => ResourceManager.GetString("txtChannelGettingDevicesState", resourceCulture);

        public static string txtChannelLookingForDevices => ResourceManager.GetString("txtChannelLookingForDevices", resourceCulture);

        public static string txtChannelSettingDeviceConfiguration => ResourceManager.GetString("txtChannelSettingDeviceConfiguration", resourceCulture);

        public static string txtConfigurationDownloadInProgress => ResourceManager.GetString("txtConfigurationDownloadInProgress", resourceCulture);

        public static string txtConfigurationUploadInProgress => ResourceManager.GetString("txtConfigurationUploadInProgress", resourceCulture);

        public static string txtFluorescentLamp => ResourceManager.GetString("txtFluorescentLamp", resourceCulture);

        public static string txtLight => ResourceManager.GetString("txtLight", resourceCulture);

        public static string txtNewInstallation => ResourceManager.GetString("txtNewInstallation", resourceCulture);

        public static string txtNewInstallationConfirmation => ResourceManager.GetString("txtNewInstallationConfirmation", resourceCulture);

        public static string txtNewInstallationInProgress => ResourceManager.GetString("txtNewInstallationInProgress", resourceCulture);

        public static string txtPostInstallation => ResourceManager.GetString("txtPostInstallation", resourceCulture);

        public static string txtPostInstallationConfirmation => ResourceManager.GetString("txtPostInstallationConfirmation", resourceCulture);

        public static string txtPostInstallationInProgress => ResourceManager.GetString("txtPostInstallationInProgress", resourceCulture);

        public static string txtSelfContainedBatteryLamp => ResourceManager.GetString("txtSelfContainedBatteryLamp", resourceCulture);

        public static string txtStartBlinking => ResourceManager.GetString("txtStartBlinking", resourceCulture);

        public static string txtStopBlinking => ResourceManager.GetString("txtStopBlinking", resourceCulture);

        public static string txtTurnOff => ResourceManager.GetString("txtTurnOff", resourceCulture);

        public static string txtTurnOn => ResourceManager.GetString("txtTurnOn", resourceCulture);
    }
}
