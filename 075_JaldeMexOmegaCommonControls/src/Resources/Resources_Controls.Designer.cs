namespace JaldeMex.Omega.Common.Controls.Resources {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources_Controls {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources_Controls() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.Omega.Common.Controls.Resources.Resources_Controls", typeof(Resources_Controls).Assembly);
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
        ///   Looks up a localized string similar to Annuler.
        /// </summary>
        public static string btnCancel {
            get {
                return ResourceManager.GetString("btnCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fermer.
        /// </summary>
        public static string btnClose {
            get {
                return ResourceManager.GetString("btnClose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supprimer.
        /// </summary>
        public static string btnDelete {
            get {
                return ResourceManager.GetString("btnDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Non.
        /// </summary>
        public static string btnNo {
            get {
                return ResourceManager.GetString("btnNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ok.
        /// </summary>
        public static string btnOk {
            get {
                return ResourceManager.GetString("btnOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supprimer les filtres.
        /// </summary>
        public static string btnResetFilters {
            get {
                return ResourceManager.GetString("btnResetFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        public static string btnStop {
            get {
                return ResourceManager.GetString("btnStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oui.
        /// </summary>
        public static string btnYes {
            get {
                return ResourceManager.GetString("btnYes", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Oui pour tout.
        /// </summary>
        public static string btnYesToAll {
            get {
                return ResourceManager.GetString("btnYesToAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toutes les catégories.
        /// </summary>
        public static string cmbAllCategories {
            get {
                return ResourceManager.GetString("cmbAllCategories", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tous les fabricants.
        /// </summary>
        public static string cmbAllManufacturers {
            get {
                return ResourceManager.GetString("cmbAllManufacturers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tous les protocoles.
        /// </summary>
        public static string cmbAllProtocols {
            get {
                return ResourceManager.GetString("cmbAllProtocols", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toutes les gammes.
        /// </summary>
        public static string cmbAllRanges {
            get {
                return ResourceManager.GetString("cmbAllRanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pas de preset.
        /// </summary>
        public static string cmbNoPreset {
            get {
                return ResourceManager.GetString("cmbNoPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Créer à partir des voies.
        /// </summary>
        public static string cmdCreateFrom {
            get {
                return ResourceManager.GetString("cmdCreateFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supprimer.
        /// </summary>
        public static string cmdDelete {
            get {
                return ResourceManager.GetString("cmdDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paramètres avancés.
        /// </summary>
        public static string lblAdvancedParams {
            get {
                return ResourceManager.GetString("lblAdvancedParams", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Changement d&apos;appareil en présence de liens.
        /// </summary>
        public static string titleChannelChangedHasLink {
            get {
                return ResourceManager.GetString("titleChannelChangedHasLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plage d&apos;adresses.
        /// </summary>
        public static string txtAddressRange {
            get {
                return ResourceManager.GetString("txtAddressRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catalogue des produits vide.
        /// </summary>
        public static string txtCatalogProductEmpty {
            get {
                return ResourceManager.GetString("txtCatalogProductEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Des liens de groupes existants seront supprimés.
        ///Voulez-vous continuer ?.
        /// </summary>
        public static string txtChannelChangedHasLink {
            get {
                return ResourceManager.GetString("txtChannelChangedHasLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Des scènes seront supprimés.
        ///Voulez-vous continuer ?.
        /// </summary>
        public static string txtChannelChangedHasScene {
            get {
                return ResourceManager.GetString("txtChannelChangedHasScene", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset.
        /// </summary>
        public static string txtChannelPreset {
            get {
                return ResourceManager.GetString("txtChannelPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Produits arrêtés.
        /// </summary>
        public static string txtDiscontinuedDevices {
            get {
                return ResourceManager.GetString("txtDiscontinuedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Le champ ne peut pas être vide.
        /// </summary>
        public static string txtErrorParamEmpty {
            get {
                return ResourceManager.GetString("txtErrorParamEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seuls les réels compris dans une plage sont acceptés.
        /// </summary>
        public static string txtErrorParamFloat {
            get {
                return ResourceManager.GetString("txtErrorParamFloat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Seul les entiers compris dans une plage sont acceptés.
        /// </summary>
        public static string txtErrorParamInteger {
            get {
                return ResourceManager.GetString("txtErrorParamInteger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to La longueur doit être comprise dans la plage suivante : {0}.
        /// </summary>
        public static string txtErrorParamLength {
            get {
                return ResourceManager.GetString("txtErrorParamLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Le paramètre doit avoir une valeur comprise dans la plage suivante : {0}.
        /// </summary>
        public static string txtErrorParamRange {
            get {
                return ResourceManager.GetString("txtErrorParamRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Masquer les filtres.
        /// </summary>
        public static string txtHideFilters {
            get {
                return ResourceManager.GetString("txtHideFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Supprimer.
        /// </summary>
        public static string txtMenuItemDelete {
            get {
                return ResourceManager.GetString("txtMenuItemDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modifier.
        /// </summary>
        public static string txtMenuItemEdit {
            get {
                return ResourceManager.GetString("txtMenuItemEdit", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exporter vers Excel.
        /// </summary>
        public static string txtMenuItemExport {
            get {
                return ResourceManager.GetString("txtMenuItemExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version minimum de l&apos;application.
        /// </summary>
        public static string txtProductDescriptionAppVersion {
            get {
                return ResourceManager.GetString("txtProductDescriptionAppVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catégories :.
        /// </summary>
        public static string txtProductDescriptionCategories {
            get {
                return ResourceManager.GetString("txtProductDescriptionCategories", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Couleurs disponibles :.
        /// </summary>
        public static string txtProductDescriptionColors {
            get {
                return ResourceManager.GetString("txtProductDescriptionColors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string txtProductDescriptionDescription {
            get {
                return ResourceManager.GetString("txtProductDescriptionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Désignation commerciale.
        /// </summary>
        public static string txtProductDescriptionDesignation {
            get {
                return ResourceManager.GetString("txtProductDescriptionDesignation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gamme.
        /// </summary>
        public static string txtProductDescriptionRange {
            get {
                return ResourceManager.GetString("txtProductDescriptionRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Référence.
        /// </summary>
        public static string txtProductDescriptionReference {
            get {
                return ResourceManager.GetString("txtProductDescriptionReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Versions de produits disponibles :.
        /// </summary>
        public static string txtProductDescriptionVersion {
            get {
                return ResourceManager.GetString("txtProductDescriptionVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ce produit sera supprimé dans une prochaine livraison du catalogue.
        ///Vous pouvez l&apos;utiliser dans les nouveaux projets, mais il est recommandé de le remplacer au plus vite..
        /// </summary>
        public static string txtProductIsDeprecatedTooltip {
            get {
                return ResourceManager.GetString("txtProductIsDeprecatedTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ce produit peut utiliser le protocole CYTEZA..
        /// </summary>
        public static string txtProductCytezaDeviceTooltip {
            get {
                return ResourceManager.GetString("txtProductCytezaDeviceTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ce produit peut utiliser le protocole Modbus..
        /// </summary>
        public static string txtProductModbusDeviceTooltip {
            get {
                return ResourceManager.GetString("txtProductModbusDeviceTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Produits.
        /// </summary>
        public static string txtProducts {
            get {
                return ResourceManager.GetString("txtProducts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ce produit peut utiliser un route ou un module de fonction Zigbee..
        /// </summary>
        public static string txtProductZigbeeDeviceTooltip {
            get {
                return ResourceManager.GetString("txtProductZigbeeDeviceTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recherche.
        /// </summary>
        public static string txtSearch {
            get {
                return ResourceManager.GetString("txtSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Catalogue vide.
        /// </summary>
        public static string txtSearchEmpty {
            get {
                return ResourceManager.GetString("txtSearchEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Afficher les détails.
        /// </summary>
        public static string txtShowDetails {
            get {
                return ResourceManager.GetString("txtShowDetails", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Afficher les produits arrêtés.
        /// </summary>
        public static string txtShowDiscontinuedDevices {
            get {
                return ResourceManager.GetString("txtShowDiscontinuedDevices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Afficher les filtres.
        /// </summary>
        public static string txtShowFilters {
            get {
                return ResourceManager.GetString("txtShowFilters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Replier tout.
        /// </summary>
        public static string txtTvCollapseAll {
            get {
                return ResourceManager.GetString("txtTvCollapseAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        public static string txtTvDevice {
            get {
                return ResourceManager.GetString("txtTvDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Déplier tout.
        /// </summary>
        public static string txtTvExpandAll {
            get {
                return ResourceManager.GetString("txtTvExpandAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floor.
        /// </summary>
        public static string txtTvFloor {
            get {
                return ResourceManager.GetString("txtTvFloor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Room.
        /// </summary>
        public static string txtTvRoom {
            get {
                return ResourceManager.GetString("txtTvRoom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subroom.
        /// </summary>
        public static string txtTvSubroom {
            get {
                return ResourceManager.GetString("txtTvSubroom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Switchboard.
        /// </summary>
        public static string txtTvSwitchboard {
            get {
                return ResourceManager.GetString("txtTvSwitchboard", resourceCulture);
            }
        }
    }
}
