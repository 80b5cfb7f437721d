namespace lanleLor.Version
{
    public static class Version
    {
        public const string Major = "1";

        public const string Minor = "9";

        public const string Build = "56";

        public const string Revision = "0";

        public const string VersionNumbers = Major + "." + Minor + "." + Build + "." + Revision;
        public const string VersionName = Major + "." + Minor + "." + Build + "." + Revision;

        public const string LastVersionWithoutZip = "1.9.1.0";
        public const string LastDravevioVersion = "1.9.6.0";
        public const string AssemblyCopyright = "DRAVEVIO Copyright © 2018";

        public const string ProductName = "i-bus® Tool";

        public const string Company = "DRAVEVIO";


        public const string PluginStandardAssemblyTitle = ProductName + " Plugin";
        public const string PluginStandardAssemblyDescription = PluginStandardAssemblyTitle;
        public const string PluginStandardProductName = ProductName;
        public const string DRAVEVIOCopyright = "DRAVEVIO Copyright © 2025";
        /// <summary>
        /// A read-only property rather than a constant, returning false on each access.
        /// </summary>
        public static bool IsDevelopmentVersion => false;

    }
}
