namespace JaldeMex.Omega.Services.Resources
{
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres choses, 
    ///   à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources_ProjectManagement {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources_ProjectManagement() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.Omega.Services.Resources.Resources_ProjectManagement", typeof(Resources_ProjectManagement).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Apply.
        /// </summary>
        public static string btnApply {
            get {
                return ResourceManager.GetString("btnApply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        public static string btnCancel {
            get {
                return ResourceManager.GetString("btnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string btnOk {
            get {
                return ResourceManager.GetString("btnOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start.
        /// </summary>
        public static string btnStart {
            get {
                return ResourceManager.GetString("btnStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error while duplicating project into new folder.
        /// </summary>
        public static string errorDuplicatingProject {
            get {
                return ResourceManager.GetString("errorDuplicatingProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error.
        /// </summary>
        public static string errorModalTitle {
            get {
                return ResourceManager.GetString("errorModalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to open most recent project. It has null BLOB content..
        /// </summary>
        public static string errorOpenMostRecentProjectWithNullBlobDescription {
            get {
                return ResourceManager.GetString("errorOpenMostRecentProjectWithNullBlobDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Open invalid project.
        /// </summary>
        public static string errorOpenProjectWithNullBlobHeader {
            get {
                return ResourceManager.GetString("errorOpenProjectWithNullBlobHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to open project.
        /// </summary>
        public static string errorOpenProjectWithNullBlobTitle {
            get {
                return ResourceManager.GetString("errorOpenProjectWithNullBlobTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An error has occured while saving project.
        /// </summary>
        public static string errorSavingProject {
            get {
                return ResourceManager.GetString("errorSavingProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à General.
        /// </summary>
        public static string expProjectInformation {
            get {
                return ResourceManager.GetString("expProjectInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Settings.
        /// </summary>
        public static string expProjectSettings {
            get {
                return ResourceManager.GetString("expProjectSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à If the problem persists, please reinstall the application..
        /// </summary>
        public static string msgApplicationCrashDescription {
            get {
                return ResourceManager.GetString("msgApplicationCrashDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An unhandled exception is occurred in main thread of jalneTix application => Closing Application.
        /// </summary>
        public static string msgApplicationCrashHeader {
            get {
                return ResourceManager.GetString("msgApplicationCrashHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Application Crash - Terminated by error.
        /// </summary>
        public static string msgApplicationCrashWindowTitle {
            get {
                return ResourceManager.GetString("msgApplicationCrashWindowTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to duplicate project to new folder.
        /// </summary>
        public static string msgErrorDuplicateProject {
            get {
                return ResourceManager.GetString("msgErrorDuplicateProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to open invalid project.
        /// </summary>
        public static string msgErrorOpenInvalidProject {
            get {
                return ResourceManager.GetString("msgErrorOpenInvalidProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This UI (User Interface) and data exceptions will be reported to the developer team of the application automatically. You can also contact support team of the app or reinstall the application for resolving this bug.Do you want to open the project in &apos;Read Only&apos; Mode to export data ?.
        /// </summary>
        public static string msgUnhandledExceptionDescription {
            get {
                return ResourceManager.GetString("msgUnhandledExceptionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à An unhandled exception is occurred in main thread of jalneTix application..
        /// </summary>
        public static string msgUnhandledExceptionHeader {
            get {
                return ResourceManager.GetString("msgUnhandledExceptionHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Open Project.
        /// </summary>
        public static string openProjectDialogTitle {
            get {
                return ResourceManager.GetString("openProjectDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project index file used by another process.
        /// </summary>
        public static string projectFilesUsedByAnotherProcess {
            get {
                return ResourceManager.GetString("projectFilesUsedByAnotherProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Product catalog should not be empty.
        /// </summary>
        public static string projectInformationCatalogEmptyError {
            get {
                return ResourceManager.GetString("projectInformationCatalogEmptyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Country should not be empty.
        /// </summary>
        public static string projectInformationCustomerCountryEmptyError {
            get {
                return ResourceManager.GetString("projectInformationCustomerCountryEmptyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Customer name should not be empty.
        /// </summary>
        public static string projectInformationCustomerNameEmptyError {
            get {
                return ResourceManager.GetString("projectInformationCustomerNameEmptyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Address.
        /// </summary>
        public static string projectInformationModalCustomerAddressLabel {
            get {
                return ResourceManager.GetString("projectInformationModalCustomerAddressLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Country.
        /// </summary>
        public static string projectInformationModalCustomerCountryLabel {
            get {
                return ResourceManager.GetString("projectInformationModalCustomerCountryLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Customer name.
        /// </summary>
        public static string projectInformationModalCustomerNameLabel {
            get {
                return ResourceManager.GetString("projectInformationModalCustomerNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Customer.
        /// </summary>
        public static string projectInformationModalCustomerSectionLabel {
            get {
                return ResourceManager.GetString("projectInformationModalCustomerSectionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Town.
        /// </summary>
        public static string projectInformationModalCustomerTownLabel {
            get {
                return ResourceManager.GetString("projectInformationModalCustomerTownLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project name already exists.
        /// </summary>
        public static string projectInformationModalExistingProjectNameError {
            get {
                return ResourceManager.GetString("projectInformationModalExistingProjectNameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Id.
        /// </summary>
        public static string ProjectInformationModalGuidLabel {
            get {
                return ResourceManager.GetString("ProjectInformationModalGuidLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last save time stamp.
        /// </summary>
        public static string projectInformationModalLastSaveTimeStampLabel {
            get {
                return ResourceManager.GetString("projectInformationModalLastSaveTimeStampLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Product catalog.
        /// </summary>
        public static string projectInformationModalProductCatalogLabel {
            get {
                return ResourceManager.GetString("projectInformationModalProductCatalogLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project name.
        /// </summary>
        public static string projectInformationModalProjectNameLabel {
            get {
                return ResourceManager.GetString("projectInformationModalProjectNameLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project.
        /// </summary>
        public static string projectInformationModalProjectSectionLabel {
            get {
                return ResourceManager.GetString("projectInformationModalProjectSectionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project settings.
        /// </summary>
        public static string projectInformationModalProjectSettingsSectionLabel {
            get {
                return ResourceManager.GetString("projectInformationModalProjectSettingsSectionLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Surface (m²).
        /// </summary>
        public static string projectInformationModalProjectSurfaceLabel {
            get {
                return ResourceManager.GetString("projectInformationModalProjectSurfaceLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type.
        /// </summary>
        public static string projectInformationModalProjectTypeLabel {
            get {
                return ResourceManager.GetString("projectInformationModalProjectTypeLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project name should not be empty.
        /// </summary>
        public static string projectInformationProjectNameEmptyError {
            get {
                return ResourceManager.GetString("projectInformationProjectNameEmptyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Project name must not contain `\`, `/`, `:`, `*`, `?`, `&quot;` , `&lt;`, `&gt;`, `|` character.
        /// </summary>
        public static string projectInformationProjectNameWrongCharacters {
            get {
                return ResourceManager.GetString("projectInformationProjectNameWrongCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Surface must be a double value.
        /// </summary>
        public static string projectInformationSurfaceNotDoubleError {
            get {
                return ResourceManager.GetString("projectInformationSurfaceNotDoubleError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Collective Residential.
        /// </summary>
        public static string projectTypeEnumCollectiveResidential {
            get {
                return ResourceManager.GetString("projectTypeEnumCollectiveResidential", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Education.
        /// </summary>
        public static string projectTypeEnumEducation {
            get {
                return ResourceManager.GetString("projectTypeEnumEducation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Healthcare.
        /// </summary>
        public static string projectTypeEnumHealthcare {
            get {
                return ResourceManager.GetString("projectTypeEnumHealthcare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Hotel.
        /// </summary>
        public static string projectTypeEnumHotel {
            get {
                return ResourceManager.GetString("projectTypeEnumHotel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Offices.
        /// </summary>
        public static string projectTypeEnumOffices {
            get {
                return ResourceManager.GetString("projectTypeEnumOffices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Other.
        /// </summary>
        public static string projectTypeEnumOther {
            get {
                return ResourceManager.GetString("projectTypeEnumOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Residential.
        /// </summary>
        public static string projectTypeEnumResidential {
            get {
                return ResourceManager.GetString("projectTypeEnumResidential", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Retail.
        /// </summary>
        public static string projectTypeEnumRetail {
            get {
                return ResourceManager.GetString("projectTypeEnumRetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please select a catalog.
        /// </summary>
        public static string txtCatalogNotSelected {
            get {
                return ResourceManager.GetString("txtCatalogNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please select your country.
        /// </summary>
        public static string txtCustomerCountrySelection {
            get {
                return ResourceManager.GetString("txtCustomerCountrySelection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edit jalneTix project.
        /// </summary>
        public static string txtEditProject {
            get {
                return ResourceManager.GetString("txtEditProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à New jalneTix project.
        /// </summary>
        public static string txtNewProject {
            get {
                return ResourceManager.GetString("txtNewProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This project can be edited..
        /// </summary>
        public static string txtOpenProjectCanBeEdited {
            get {
                return ResourceManager.GetString("txtOpenProjectCanBeEdited", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The following fields must be filled in..
        /// </summary>
        public static string txtRequiredFields {
            get {
                return ResourceManager.GetString("txtRequiredFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unlock group address scheme.
        /// </summary>
        public static string txtUnlockGroupAddressScheme {
            get {
                return ResourceManager.GetString("txtUnlockGroupAddressScheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Do you want to unlock group address scheme ?  Group address scheme is always locked after a settings apply except when you open a project but no products are added..
        /// </summary>
        public static string txtUnlockGroupAddressSchemeConfirmation {
            get {
                return ResourceManager.GetString("txtUnlockGroupAddressSchemeConfirmation", resourceCulture);
            }
        }
    }
}
