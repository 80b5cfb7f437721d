using System.IO;

namespace Cyteza.Ets.Common
{
    /// <summary>
    /// Provides easy access to ETS specific data directories.
    /// </summary>
    public static class EtsCommonFolders
    {
        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which shared ETS data (that is stored at a machine context,
        /// not a per-user context) is stored.
        /// </summary>
        public static string EtsRelativePath => Path.Combine("CYTEZA", "ETS6");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which shared ETS data (that is stored at a machine context,
        /// not a per-user context) is stored.
        /// </summary>
        public static string EtsAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, EtsRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores the project data of projects that are used by more than one ETS installation
        /// (and downloaded project device data).
        /// </summary>
        public static string ProjectStoreRelativePath => Path.Combine("CYTEZA", "ETS6", "ProjectStore");

        /// <summary>
        /// Gets an absolute path in common app data directory in which ETS stores the project data of projects that are used by more than one ETS installation
        /// (and downloaded project device data).
        /// </summary>
        public static string ProjectStoreAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, ProjectStoreRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETSInside stores the project data of projects that are used by more than one ETS installation
        /// (and downloaded project device data).
        /// </summary>
        public static string EtsInsideProjectStoreRelativePath => Path.Combine("CYTEZA", "ETSInside", "ProjectStore");

        /// <summary>
        /// Gets an absolute path in common app data directory in which ETSInside stores the project data of projects that are used by more than one ETS installation
        /// (and downloaded project device data).
        /// </summary>
        public static string EtsInsideProjectStoreAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, EtsInsideProjectStoreRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores the product data of products that are downloaded from online catalog.
        /// </summary>
        public static string ProductStoreRelativePath => Path.Combine("CYTEZA", "ETS6", "ProductStore");

        /// <summary>
        /// Gets an absolute path in common app data directory in which ETS stores the product data of products that are downloaded from online catalog.
        /// </summary>
        public static string ProductStoreAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, ProductStoreRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETSInside stores the product data of products that are downloaded from online catalog.
        /// </summary>
        public static string EtsInsideProductStoreRelativePath => Path.Combine("CYTEZA", "ETSInside", "ProductStore");

        /// <summary>
        /// Gets an absolute path in common app data directory in which ETSInside stores the product data of products that are downloaded from online catalog.
        /// </summary>
        public static string EtsInsideProductStoreAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, EtsInsideProductStoreRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which the shared online catalog data (catalogs, sources, etc.) is stored.
        /// </summary>
        public static string OnlineCatalogRelativePath => Path.Combine("CYTEZA", "ETS6", "OC");

        /// <summary>
        /// Gets an absolute path in common app data directory in which the shared online catalog data (catalogs, sources, etc.) is stored.
        /// </summary>
        public static string OnlineCatalogAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, OnlineCatalogRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS downloads and stores app data.
        /// </summary>
        public static string AppsRelativePath => Path.Combine("CYTEZA", "ETS6", "Apps");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS downloads and stores app data.
        /// </summary>
        public static string AppsAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, AppsRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS downloads and stores app AddIn data.
        /// </summary>
        public static string AddInsRelativePath => Path.Combine("CYTEZA", "ETS6", "Apps", "AddIns");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS downloads and stores app AddIn data.
        /// </summary>
        public static string AddInsAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, AddInsRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS downloads installation files.
        /// </summary>
        public static string EtsInstallerRelativePath => Path.Combine("CYTEZA", "ETS6", "Installer");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS downloads installation files.
        /// </summary>
        public static string EtsInstallerAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, EtsInstallerRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETSInside downloads installation files.
        /// </summary>
        public static string EtsInsideInstallerRelativePath => Path.Combine("CYTEZA", "ETSInside", "Installer");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETSInside downloads installation files.
        /// </summary>
        public static string EtsInsideInstallerAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, EtsInsideInstallerRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores Falcon data.
        /// </summary>
        public static string FalconRelativePath => Path.Combine("CYTEZA", "Falcon");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores Falcon data.
        /// </summary>
        public static string FalconAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, FalconRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which it is expected to find (potentially) ETS related XML files.
        /// </summary>
        public static string XmlRelativePath => Path.Combine("CYTEZA", "XML");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which it is expected to find (potentially) ETS related XML files.
        /// </summary>
        public static string XmlAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, XmlRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores semantic net data.
        /// </summary>
        public static string SemanticsRelativePath => Path.Combine("CYTEZA", "Semantics");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores semantic net data.
        /// </summary>
        public static string SemanticsAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, SemanticsRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores semantic net image data.
        /// </summary>
        public static string SemanticsImagesRelativePath => Path.Combine("CYTEZA", "Semantics", "Images");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores semantic net image data.
        /// </summary>
        public static string SemanticsImagesAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, SemanticsImagesRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores semantic net ontology data.
        /// </summary>
        public static string SemanticsOntologyRelativePath => Path.Combine("CYTEZA", "Semantics", "ontology");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores semantic net ontology data.
        /// </summary>
        public static string SemanticsOntologyAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, SemanticsOntologyRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores app configuration data.
        /// </summary>
        public static string AppsConfigurationRelativePath => Path.Combine("CYTEZA", "ETS6", "Apps", "Configuration");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores app configuration data.
        /// </summary>
        public static string AppsConfigurationAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, AppsConfigurationRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores updater data.
        /// </summary>
        public static string UpdaterRelativePath => Path.Combine("CYTEZA", "ETS6", "Updater");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores updater data.
        /// </summary>
        public static string UpdaterAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, UpdaterRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores updater download cache data.
        /// </summary>
        public static string UpdaterDownloadCacheRelativePath => Path.Combine("CYTEZA", "ETS6", "DownloadCache");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores updater download cache data.
        /// </summary>
        public static string UpdaterDownloadCacheAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, UpdaterDownloadCacheRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores licensing data.
        /// </summary>
        public static string LicensingRelativePath => Path.Combine("CYTEZA", "Licensing");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores licensing data.
        /// </summary>
        public static string LicensingAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, LicensingRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores label creator data.
        /// </summary>
        public static string LabelCreatorRelativePath => Path.Combine("CYTEZA", "ETS6", "LabelCreator");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores label creator data.
        /// </summary>
        public static string LabelCreatorAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, LabelCreatorRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which it is expected to find data about compatibility with other software.
        /// </summary>
        public static string CompatibilityRelativePath => Path.Combine("CYTEZA", "Compatibility");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which it is expected to find data about compatibility with other software.
        /// </summary>
        public static string CompatibilityAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, CompatibilityRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS stores application update data.
        /// </summary>
        public static string AppUpdateRelativePath => Path.Combine("CYTEZA", "ETS6", "AppUpdate");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS stores application update data.
        /// </summary>
        public static string AppUpdateAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, AppUpdateRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the local app data directory in which it is expected to find projects that can be used as a new project template.
        /// </summary>
        public static string ProjectTemplatesRelativePath => Path.Combine("CYTEZA", "ETS6", "ProjectTemplates");

        /// <summary>
        /// Gets an absolute path in the local app data directory in which it is expected to find projects that can be used as a new project template.
        /// </summary>
        public static string ProjectTemplatesAbsolutePath => Path.Combine(EnvironmentFolders.LocalAppDataPath, ProjectTemplatesRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the common app data directory in which ETS caches manufacturer icon images downloaded from online catalog.
        /// </summary>
        public static string ManufacturerIconsRelativePath => Path.Combine("CYTEZA", "favicons", "32x32", "manufacturers");

        /// <summary>
        /// Gets an absolute path in the common app data directory in which ETS caches manufacturer icon images downloaded from online catalog.
        /// </summary>
        public static string ManufacturerIconsAbsolutePath => Path.Combine(EnvironmentFolders.CommonAppDataPath, ManufacturerIconsRelativePath);

        /// <summary>
        /// Gets the path relative to an absolute base path in the local app data directory in which ETS caches archive files per machine.
        /// </summary>
        public static string ArchiveCacheRelativePath => Path.Combine("CYTEZA", "ETS6", "Archive");

        /// <summary>
        /// Gets an absolute path in the local app data directory in which ETS caches archive files per machine.
        /// </summary>
        public static string ArchiveCacheAbsolutePath => Path.Combine(EnvironmentFolders.LocalAppDataPath, ArchiveCacheRelativePath);
    }
}
