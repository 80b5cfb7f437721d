namespace Cyteza.Ets.Common
{
    /// <summary>
    /// Specifies folders names path of distict parts of product
    /// </summary>
    public static class EtsFolderNames
    {
        /// <summary>
        /// For CYTEZA specific folders
        /// </summary>
        public const string Cyteza = "CYTEZA";

        /// <summary>
        /// Storing CYTEZA DataStore folders
        /// </summary>
        public const string CytezaAssociation = "CYTEZA Association";

        /// <summary>
        /// Storing application subfolders
        /// </summary>
        public const string Ets = "ETS6";

        /// <summary>
        /// Storing application subfolders
        /// </summary>
        public const string EtsInside = "ETSInside";

        /// <summary>
        /// Storing project subfolders and files
        /// </summary>
        public const string ProjectStore = "ProjectStore";

        /// <summary>
        /// Storing device content subfolders and files like local catalog, device default parameter, ...
        /// </summary>
        public const string ProductStore = "ProductStore";

        /// <summary>
        /// Storing log folders for assemblies
        /// </summary>
        public const string Log = "Log";

        /// <summary>
        /// Storing monitor log folders for assemblies
        /// </summary>
        public const string MonitorLog = "MonitorLog";

        /// <summary>
        /// Storing subfolders for converter
        /// </summary>
        public const string Converter = "CV";
        /// <summary>
        /// Storing subfolders for converter next
        /// </summary>
        public const string ConverterNext = "CvNext";
        /// <summary>
        /// Storing subfolders for XML
        /// </summary>
        public const string Xml = "XML";

        /// <summary>
        /// Storing subfolders and file for Falcon
        /// </summary>
        public const string Falcon = "Falcon";
        /// <summary>
        /// Storing subfolders and file for OnlineCatalog
        /// </summary>
        public const string OnlineCatalog = "OC";
        /// <summary>
        /// Storing Subfolders and file for extended-copy
        /// </summary>
        public const string ExtendedCopy = "EC";
        /// <summary>
        /// Storing subfolders and file for independet apps
        /// </summary>
        public const string Apps = "Apps";

        /// <summary>
        /// To Find external plugins
        /// </summary>
        public const string AddIns = "AddIns";

        /// <summary>
        /// Storing subfolders for template cache
        /// </summary>
        public const string TemplateCache = "TemplateCache";

        /// <summary>
        /// Storing subfolders for usage folder
        /// </summary>
        public const string Usage = "Usages";

        /// <summary>
        /// Storing installer in user profile, for update... 
        /// </summary>
        public const string Installer = "Installer";

        /// <summary>
        /// Storing folder for semantics
        /// </summary>
        public const string Semantics = "Semantics";

        /// <summary>
        /// Storing Images folder
        /// </summary>
        public const string Images = "Images";

        #region Storage locations
        /// <summary>
        /// Storing user specific data that is shared between all projects. (e.g. library, userdefault medium and language...)
        /// Deprecation, use ConfiguraitonFolderName instead.
        /// </summary>
        public const string MyProducts = "My Products"; 

        /// <summary>
        /// Recent used products root folder
        /// </summary>
        public const string MyRecentProducts = "My Recent Products"; // Deprecation, use ProductStore\RecentProducts instead.

        /// <summary>
        /// dynamic folder raw folder
        /// </summary>
        public const string MyDynamicFolders = "My Dynamic Folders";
        #endregion

        #region Subfolders
        /// <summary>
        /// Storing group addresses, ...
        /// </summary>
        public const string ResultView = "ResultView";

        /// <summary>
        /// Storing exported files
        /// </summary>
        public const string Export = "Export";
        #endregion

        /// <summary>
        /// Storing app's individual configuration files
        /// </summary>
        public const string AppConfiguration = "AppConfiguration";

        /// <summary>
        /// Folder for applications stored settings/configuration.
        /// Root for AppsConfiguration and Installer
        /// </summary>
        public const string AppsConfiguration = "Configuration";

        /// <summary>
        /// Root for the updater
        /// </summary>
        public const string Updater = "Updater";

        /// <summary>
        /// Folder for application UpdateFiles
        /// </summary>
        public const string UpdaterDownloadCache = "DownloadCache";

        /// <summary>
        /// Folder for licensing files and information
        /// </summary>
        public const string Licensing = "Licensing";

        /// <summary>
        /// Storing workspaces for application
        /// </summary>
        public const string Workspaces = "Workspaces";

        /// <summary>
        /// Storing data & settings for LabelCreator
        /// </summary>
        public const string LabelCreator = "LabelCreator";

        /// <summary>
        /// Storing data & settings for LabelCreator
        /// </summary>
        public const string LabelWCreator = "Label Creator";

        /// <summary>
        /// Folder For Compatibility packages
        /// </summary>
        public const string Compatibility = "Compatibility";

        public const string Archive = "Archive"; // Applications: ReportCreator

        /// <summary>
        /// Folder for limited storage of temporary, replaceable, application related stored and reconstructable files
        /// </summary>
        public const string Cache = "Cache";

        /// <summary>
        /// Folder for temporary application updating files
        /// </summary>
        public const string AppUpdate = "AppUpdate";

        public const string ProjectTemplates = "ProjectTemplates";

        public const string Device = "Device";

        /// <summary>
        /// Folder for temporary storage of extracted files, like data updates for specific products
        /// </summary>
        public const string Extract = "Extract";
        /// <summary>
        /// Folder for saving IPv6 updates data
        /// </summary>
        public const string DataUpdate = "DataUpdate";
        /// <summary>
        /// folder names for product catalog specific folders
        /// </summary>
        public const string Favicons = "favicons";
        public const string Manufacturers = "manufacturers";
        public const string Size32X32 = "32x32";

        /// <summary>
        /// ETS6 folder with downloaded or custom modified ontology files
        /// </summary>
        public const string Ontology = "ontology";
    }
}//end namespace 
