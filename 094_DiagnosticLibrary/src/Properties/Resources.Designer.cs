namespace DiagnosticLibrary.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DiagnosticLibrary.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string SystemInfo_ManufacturerLanguages
        {
            get { return ResourceManager.GetString("SystemInfo_ManufacturerLanguages", Culture); }
        }

        internal static string PerformanceTip_NoInternetConnection
        {
            get { return ResourceManager.GetString("PerformanceTip_NoInternetConnection", Culture); }
        }

        internal static string PerformanceTip_IncorrectScreenResolution
        {
            get { return ResourceManager.GetString("PerformanceTip_IncorrectScreenResolution", Culture); }
        }
    }
}
