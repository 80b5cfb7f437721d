/*
 * Compile-time constants for the supported ETS release and this product's version and publisher;
 * const values are copied into assemblies that read them, so those callers must be rebuilt after a
 * change.
 */
namespace JaldeMex.Omega.Constants
{
    public static class BuildConstantsEts
    {
        /// <summary>
        /// Holds only the major part; the two fields below give the display form and the four-part
        /// build form of the same release.
        /// </summary>
        public const string EtsVersion = "6";
        public const string EtsDisplayVersion = "6.3.1 (build 8272)";
        public const string EtsBuildVersion = "6.3.8272.0";
        public const string EtsDownloadLink = "https://support.cyteza.org/hc/en-us/articles/24003597800722-ETS-v6-3-1";
    }

    public static class BuildConstantsEtsApps
    {
        public const string ProductVersion = "3.0.3.2";
        public const string ProductDisplayVersion = "3.0.3";
        public const string ProductionStr = "";
        public const string ProductPublisher = "JaldeMex";
    }
}
