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
    public class Resources_Preferences {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources_Preferences() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.Omega.Services.Resources.Resources_Preferences", typeof(Resources_Preferences).Assembly);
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
        ///   Recherche une chaîne localisée semblable à ...
        /// </summary>
        public static string btnExportLogs {
            get {
                return ResourceManager.GetString("btnExportLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Importer les nouveaux catalogues.
        /// </summary>
        public static string btnImportCatalog {
            get {
                return ResourceManager.GetString("btnImportCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à OK.
        /// </summary>
        public static string btnOK {
            get {
                return ResourceManager.GetString("btnOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Restaurer les paramètres par défaut.
        /// </summary>
        public static string btnRestoreToDefault {
            get {
                return ResourceManager.GetString("btnRestoreToDefault", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Restaurer les précédents paramètres.
        /// </summary>
        public static string btnRestoreToPrevious {
            get {
                return ResourceManager.GetString("btnRestoreToPrevious", resourceCulture);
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
        ///   Recherche une chaîne localisée semblable à Mise en service.
        /// </summary>
        public static string expCommissioning {
            get {
                return ResourceManager.GetString("expCommissioning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Boîtier électrique.
        /// </summary>
        public static string expElectricalBox {
            get {
                return ResourceManager.GetString("expElectricalBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Localisation.
        /// </summary>
        public static string expLocalization {
            get {
                return ResourceManager.GetString("expLocalization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalogue.
        /// </summary>
        public static string labCatalog {
            get {
                return ResourceManager.GetString("labCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom de l&apos;entreprise.
        /// </summary>
        public static string labCompanyName {
            get {
                return ResourceManager.GetString("labCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mise en service.
        /// </summary>
        public static string labDeviceCommissioning {
            get {
                return ResourceManager.GetString("labDeviceCommissioning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Langues.
        /// </summary>
        public static string labLanguages {
            get {
                return ResourceManager.GetString("labLanguages", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pourcentage de spare.
        /// </summary>
        public static string labSpares {
            get {
                return ResourceManager.GetString("labSpares", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Addresses de groupe inutilisables.
        /// </summary>
        public static string labUnusableGA {
            get {
                return ResourceManager.GetString("labUnusableGA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramètres avancés.
        /// </summary>
        public static string lblProductAdvParams {
            get {
                return ResourceManager.GetString("lblProductAdvParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cannot launch ETS. Please check if ETS application is installed..
        /// </summary>
        public static string msgErrorEtsLaunchFailed {
            get {
                return ResourceManager.GetString("msgErrorEtsLaunchFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to export application logs ...
        /// </summary>
        public static string msgErrorExportLogs {
            get {
                return ResourceManager.GetString("msgErrorExportLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to import catalog. Please import the correct catalog.
        /// </summary>
        public static string msgErrorImportCatalog {
            get {
                return ResourceManager.GetString("msgErrorImportCatalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to open projects. Please retry later..
        /// </summary>
        public static string msgErrorOpenProject {
            get {
                return ResourceManager.GetString("msgErrorOpenProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exception occurred while opening a project. Catalog or Language of the project is not supported..
        /// </summary>
        public static string msgErrorOpenProjectCatalogLanguage {
            get {
                return ResourceManager.GetString("msgErrorOpenProjectCatalogLanguage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Unable to save settings. Please restart the application to apply saved settings..
        /// </summary>
        public static string msgErrorRestartAppToApply {
            get {
                return ResourceManager.GetString("msgErrorRestartAppToApply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to set general address scheme.
        /// </summary>
        public static string msgErrorSetGroupAddress {
            get {
                return ResourceManager.GetString("msgErrorSetGroupAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to set Unusable Group Address start address.
        /// </summary>
        public static string msgErrorSetStartAddr {
            get {
                return ResourceManager.GetString("msgErrorSetStartAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Failed to set Unusable Group Address stop address.
        /// </summary>
        public static string msgErrorSetStopAddr {
            get {
                return ResourceManager.GetString("msgErrorSetStopAddr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: start address must be smaller than stop address.
        /// </summary>
        public static string msgErrorStartSmallerThanStop {
            get {
                return ResourceManager.GetString("msgErrorStartSmallerThanStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: start address must be &lt;= stop address.
        /// </summary>
        public static string msgErrorStartUpperThanStop {
            get {
                return ResourceManager.GetString("msgErrorStartUpperThanStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Wrong CYTEZA format.
        /// </summary>
        public static string msgErrorWrongCytezaFormat {
            get {
                return ResourceManager.GetString("msgErrorWrongCytezaFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  The Application languages has been successfully updated. Do you wish to restart the application now ?.
        /// </summary>
        public static string MsgLanguagesChanged {
            get {
                return ResourceManager.GetString("MsgLanguagesChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Electrician can take a risk on the project if advanced parameters are showed. Are you sure to show advanced parameters ?.
        /// </summary>
        public static string msgWarningElectricanShowAdvParams {
            get {
                return ResourceManager.GetString("msgWarningElectricanShowAdvParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string projectErrorModalTitle {
            get {
                return ResourceManager.GetString("projectErrorModalTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Export Logs.
        /// </summary>
        public static string titleExportLogs {
            get {
                return ResourceManager.GetString("titleExportLogs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Success.
        /// </summary>
        public static string TitleLanguagesChanged {
            get {
                return ResourceManager.GetString("TitleLanguagesChanged", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à .
        /// </summary>
        public static string titleWarning {
            get {
                return ResourceManager.GetString("titleWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cacher les paramètres avancés.
        /// </summary>
        public static string togBtnHideAdvencedParameters {
            get {
                return ResourceManager.GetString("togBtnHideAdvencedParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Montrer les paramètres avancés.
        /// </summary>
        public static string togBtnShowAdvencedParameters {
            get {
                return ResourceManager.GetString("togBtnShowAdvencedParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The electrician can access to its electrical box with the administrator password..
        /// </summary>
        public static string toolTipAdminPasswordLine1 {
            get {
                return ResourceManager.GetString("toolTipAdminPasswordLine1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The password must contain digit, upper case and lower case letter.
        /// </summary>
        public static string toolTipAdminPasswordLine2 {
            get {
                return ResourceManager.GetString("toolTipAdminPasswordLine2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The password must contain at least 6 characters..
        /// </summary>
        public static string toolTipAdminPasswordLine3 {
            get {
                return ResourceManager.GetString("toolTipAdminPasswordLine3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Administrator password.
        /// </summary>
        public static string toolTipAdminPasswordTitle {
            get {
                return ResourceManager.GetString("toolTipAdminPasswordTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Products data catalog integrated in the desktop application..
        /// </summary>
        public static string toolTipCatalogCombobox {
            get {
                return ResourceManager.GetString("toolTipCatalogCombobox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The electrician can update the electric box name.
        /// </summary>
        public static string toolTipControllerNameLine1 {
            get {
                return ResourceManager.GetString("toolTipControllerNameLine1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The name can contain 15 characters max and mustn&apos;t be null..
        /// </summary>
        public static string toolTipControllerNameLine2 {
            get {
                return ResourceManager.GetString("toolTipControllerNameLine2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Controller name.
        /// </summary>
        public static string toolTipControllerNameTitle {
            get {
                return ResourceManager.GetString("toolTipControllerNameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Initialize product addresses after a product has been moved. This function is only available beyond prjalnetixd address areas..
        /// </summary>
        public static string toolTipDeviceCommissioning {
            get {
                return ResourceManager.GetString("toolTipDeviceCommissioning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à  Unstructured: It depends on the products transmission, optimum topology is not guaranteed, ex : 1.3.33
        ///Incremental: It depends on the order of the device creation in the project
        ///Structured: Organized by locations and device order..
        /// </summary>
        public static string tooltipGrpAddressScheme {
            get {
                return ResourceManager.GetString("tooltipGrpAddressScheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select one of the languages..
        /// </summary>
        public static string toolTipLanguagesCombobox {
            get {
                return ResourceManager.GetString("toolTipLanguagesCombobox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Percentage in order to allow available addresses for device addition..
        /// </summary>
        public static string toolTipSparesUpDownNumeric {
            get {
                return ResourceManager.GetString("toolTipSparesUpDownNumeric", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This parameter restricts the available group addresses by removing a group address range..
        /// </summary>
        public static string toolTipUnusableGroupAddressControl {
            get {
                return ResourceManager.GetString("toolTipUnusableGroupAddressControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Advanced parameters used by electrician..
        /// </summary>
        public static string txtAdvancedParametersEnabled {
            get {
                return ResourceManager.GetString("txtAdvancedParametersEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start and stop addresses must be different..
        /// </summary>
        public static string txtBlockLinkBetweenStartStopUnusableGA {
            get {
                return ResourceManager.GetString("txtBlockLinkBetweenStartStopUnusableGA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog import error.
        /// </summary>
        public static string txtCatalogImportError {
            get {
                return ResourceManager.GetString("txtCatalogImportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog loaded.
        /// </summary>
        public static string txtCatalogLoaded {
            get {
                return ResourceManager.GetString("txtCatalogLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Loaded Catalog.
        /// </summary>
        public static string txtCatalogLoadedIntegrator {
            get {
                return ResourceManager.GetString("txtCatalogLoadedIntegrator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog &apos;{0}&apos; version {1} loaded.
        /// </summary>
        public static string txtCatalogSoftwareVersion {
            get {
                return ResourceManager.GetString("txtCatalogSoftwareVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog &apos;{0}&apos; {1} version {2} lower than software version {3} . Change version..
        /// </summary>
        public static string txtCatalogVersionError {
            get {
                return ResourceManager.GetString("txtCatalogVersionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {&quot;result&quot;:false,&quot;message&quot;:&quot;Wrong Controller Name&quot;}.
        /// </summary>
        public static string txtControllerNameInvalid {
            get {
                return ResourceManager.GetString("txtControllerNameInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Refroidissement.
        /// </summary>
        public static string txtCooling {
            get {
                return ResourceManager.GetString("txtCooling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à JaldeMex.
        /// </summary>
        public static string txtDefaultCompanyName {
            get {
                return ResourceManager.GetString("txtDefaultCompanyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Passwords are different..
        /// </summary>
        public static string txtDifferentPasswords {
            get {
                return ResourceManager.GetString("txtDifferentPasswords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Scenarii have been successfully captured and added to project..
        /// </summary>
        public static string txtGrossSucess {
            get {
                return ResourceManager.GetString("txtGrossSucess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Address rule.
        /// </summary>
        public static string txtGrpAddressRule {
            get {
                return ResourceManager.GetString("txtGrpAddressRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Incremental.
        /// </summary>
        public static string txtGrpAddrRuleIncremental {
            get {
                return ResourceManager.GetString("txtGrpAddrRuleIncremental", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Structured.
        /// </summary>
        public static string txtGrpAddrRuleStructured {
            get {
                return ResourceManager.GetString("txtGrpAddrRuleStructured", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Eclairage.
        /// </summary>
        public static string txtLighting {
            get {
                return ResourceManager.GetString("txtLighting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {prefix} is not allowed to be part of Login, please contact Garsaro representative from your country..
        /// </summary>
        public static string txtLoginAdminNotAllowed {
            get {
                return ResourceManager.GetString("txtLoginAdminNotAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Login can only contain characters, numerical digit, _ or - symbol..
        /// </summary>
        public static string txtLoginCharacters {
            get {
                return ResourceManager.GetString("txtLoginCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Login is not long enough..
        /// </summary>
        public static string txtLoginLength {
            get {
                return ResourceManager.GetString("txtLoginLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password is not long enough..
        /// </summary>
        public static string txtPasswordLength {
            get {
                return ResourceManager.GetString("txtPasswordLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password must include at least one small case letter..
        /// </summary>
        public static string txtPasswordLowerCaseLetter {
            get {
                return ResourceManager.GetString("txtPasswordLowerCaseLetter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password must include at least one digit..
        /// </summary>
        public static string txtPasswordMissingDigit {
            get {
                return ResourceManager.GetString("txtPasswordMissingDigit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Password must include at least one capital letter..
        /// </summary>
        public static string txtPasswordUpperCaseLetter {
            get {
                return ResourceManager.GetString("txtPasswordUpperCaseLetter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Weak Password..
        /// </summary>
        public static string txtPasswordWeak {
            get {
                return ResourceManager.GetString("txtPasswordWeak", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Refreshing.
        /// </summary>
        public static string txtRefreshing {
            get {
                return ResourceManager.GetString("txtRefreshing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Catalog version is the same than the software version. No version change..
        /// </summary>
        public static string txtSameCatalogVersionError {
            get {
                return ResourceManager.GetString("txtSameCatalogVersionError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Jalousies.
        /// </summary>
        public static string txtShutters {
            get {
                return ResourceManager.GetString("txtShutters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à {&apos;{0}&apos; version {1}}.
        /// </summary>
        public static string txtSolutionDescription {
            get {
                return ResourceManager.GetString("txtSolutionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tracking information enables JaldeMex to better understand converter desktop application usage  by users to continuously improve the product.
        ///Tracking information do not contain private information nor any kind of personal information and they cannot be use to identify individuals..
        /// </summary>
        public static string txtTrackingInformation {
            get {
                return ResourceManager.GetString("txtTrackingInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Zallanex will collect anonymous information about how the user uses the converter desktop application.In return Zallanex will continue to improve user experience and the feature of the application to meet users requirements..
        /// </summary>
        public static string txtTrackingLabel {
            get {
                return ResourceManager.GetString("txtTrackingLabel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ventilation.
        /// </summary>
        public static string txtVentilation {
            get {
                return ResourceManager.GetString("txtVentilation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string warningModalTitle {
            get {
                return ResourceManager.GetString("warningModalTitle", resourceCulture);
            }
        }
    }
}
