using System.Resources;

namespace NCytezaUpdateV4Gui.Resources
{
    /// <summary>
    /// Texts of MyResources.resx.
    /// </summary>
    public static class MyResources
    {
        private static readonly ResourceManager mResourceManager = new ResourceManager("NCytezaUpdateV4Gui.Resources.MyResources", typeof(MyResources).Assembly);

        public static string Line => mResourceManager.GetString(nameof(Line));
        public static string TextManualUpdate => mResourceManager.GetString(nameof(TextManualUpdate));
        public static string FirmwareStatusLatest => mResourceManager.GetString(nameof(FirmwareStatusLatest));
        public static string FirmwareStatusObsolete => mResourceManager.GetString(nameof(FirmwareStatusObsolete));
        public static string Unknown => mResourceManager.GetString(nameof(Unknown));
        public static string DeviceStatusNotSupported => mResourceManager.GetString(nameof(DeviceStatusNotSupported));
        public static string DeviceStatusIpAddition => mResourceManager.GetString(nameof(DeviceStatusIpAddition));
        public static string IpZusatzfunktion => mResourceManager.GetString(nameof(IpZusatzfunktion));
        public static string RecentUpdatesFolder => mResourceManager.GetString(nameof(RecentUpdatesFolder));
    }
}
