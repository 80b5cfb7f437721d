// Strongly typed access to the Resources_Hybrid strings (their .resx ships beside this file).
namespace JaldeMex.Omega.Zigbee.UI.Resources
{
    public class Resources_Hybrid
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.Zigbee.UI.Resources.Resources_Hybrid", typeof(Resources_Hybrid).Assembly));

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string errorDeviceParameters1 => ResourceManager.GetString("errorDeviceParameters1", resourceCulture);

        public static string errorDeviceParameters2 => ResourceManager.GetString("errorDeviceParameters2", resourceCulture);

        public static string errorUnableToCloseNetwork => ResourceManager.GetString("errorUnableToCloseNetwork", resourceCulture);

        public static string errorUnableToExportLogData => ResourceManager.GetString("errorUnableToExportLogData", resourceCulture);

        public static string errorUnableToExportMonitorData => ResourceManager.GetString("errorUnableToExportMonitorData", resourceCulture);

        public static string errorUnableToGetDeviceList => ResourceManager.GetString("errorUnableToGetDeviceList", resourceCulture);

        public static string errorUnableToGetLogData => ResourceManager.GetString("errorUnableToGetLogData", resourceCulture);

        public static string errorUnableToGetMonitorData => ResourceManager.GetString("errorUnableToGetMonitorData", resourceCulture);

        public static string errorUnableToOpenNetwork => ResourceManager.GetString("errorUnableToOpenNetwork", resourceCulture);

        public static string errorUnableToRemoveDevice => ResourceManager.GetString("errorUnableToRemoveDevice", resourceCulture);

        public static string errorUnableToViewDeviceParameters => ResourceManager.GetString("errorUnableToViewDeviceParameters", resourceCulture);

        public static string titleCriticalError => ResourceManager.GetString("titleCriticalError", resourceCulture);

        public static string titleDeviceConfiguration => ResourceManager.GetString("titleDeviceConfiguration", resourceCulture);

        public static string titleDeviceParameters => ResourceManager.GetString("titleDeviceParameters", resourceCulture);

        public static string titleError => ResourceManager.GetString("titleError", resourceCulture);

        public static string titleRemoveDevice => ResourceManager.GetString("titleRemoveDevice", resourceCulture);

        public static string titleSaveAs => ResourceManager.GetString("titleSaveAs", resourceCulture);

        public static string txtApply => ResourceManager.GetString("txtApply", resourceCulture);

        public static string txtAutoReload => ResourceManager.GetString("txtAutoReload", resourceCulture);

        public static string txtCancel => ResourceManager.GetString("txtCancel", resourceCulture);

        public static string txtClear => ResourceManager.GetString("txtClear", resourceCulture);

        public static string txtCloseNetwork => ResourceManager.GetString("txtCloseNetwork", resourceCulture);

        public static string txtContinue => ResourceManager.GetString("txtContinue", resourceCulture);

        public static string txtCsvFile => ResourceManager.GetString("txtCsvFile", resourceCulture);

        public static string txtExport => ResourceManager.GetString("txtExport", resourceCulture);

        public static string txtLocation => ResourceManager.GetString("txtLocation", resourceCulture);

        public static string txtName => ResourceManager.GetString("txtName", resourceCulture);

        public static string txtOpenNetwork => ResourceManager.GetString("txtOpenNetwork", resourceCulture);

        public static string txtReload => ResourceManager.GetString("txtReload", resourceCulture);

        public static string txtRemoveDeviceModel => ResourceManager.GetString("txtRemoveDeviceModel", resourceCulture);

        public static string txtRemoveDeviceQuestion => ResourceManager.GetString("txtRemoveDeviceQuestion", resourceCulture);

        public static string txtRemoveDeviceSentence1 => ResourceManager.GetString("txtRemoveDeviceSentence1", resourceCulture);

        public static string txtRemoveDeviceSentence2 => ResourceManager.GetString("txtRemoveDeviceSentence2", resourceCulture);

        public static string txtRemoveDeviceSentence3 => ResourceManager.GetString("txtRemoveDeviceSentence3", resourceCulture);

        public static string txtStart => ResourceManager.GetString("txtStart", resourceCulture);

        public static string txtStop => ResourceManager.GetString("txtStop", resourceCulture);

        public static string txtTextFile => ResourceManager.GetString("txtTextFile", resourceCulture);

        public static string txtWakeUpDevice => ResourceManager.GetString("txtWakeUpDevice", resourceCulture);
    }
}
