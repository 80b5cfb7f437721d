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
    public class Resources_Topology {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources_Topology() {
        }
        
        /// <summary>
        ///   Retourne l'instance ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.Omega.Services.Resources.Resources_Topology", typeof(Resources_Topology).Assembly);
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
        ///   Recherche une chaîne localisée semblable à Area.
        /// </summary>
        public static string txtArea {
            get {
                return ResourceManager.GetString("txtArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Coupler.
        /// </summary>
        public static string txtCoupler {
            get {
                return ResourceManager.GetString("txtCoupler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Device Moved.
        /// </summary>
        public static string txtDeviceMoved {
            get {
                return ResourceManager.GetString("txtDeviceMoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Backbone not compatible.
        /// </summary>
        public static string txtErrorBackboneCompatibility {
            get {
                return ResourceManager.GetString("txtErrorBackboneCompatibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Backbone coupler.
        /// </summary>
        public static string txtIpRouter {
            get {
                return ResourceManager.GetString("txtIpRouter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Line.
        /// </summary>
        public static string txtLine {
            get {
                return ResourceManager.GetString("txtLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Power supply.
        /// </summary>
        public static string txtpowersupply {
            get {
                return ResourceManager.GetString("txtpowersupply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Repeater.
        /// </summary>
        public static string txtRepeater {
            get {
                return ResourceManager.GetString("txtRepeater", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Segment.
        /// </summary>
        public static string txtSegment {
            get {
                return ResourceManager.GetString("txtSegment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Segment.
        /// </summary>
        public static string txtSegment2 {
            get {
                return ResourceManager.GetString("txtSegment2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Backbone compatibility.
        /// </summary>
        public static string txtTitleBackboneCompatibility {
            get {
                return ResourceManager.GetString("txtTitleBackboneCompatibility", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Information.
        /// </summary>
        public static string txtToastTitle {
            get {
                return ResourceManager.GetString("txtToastTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ip backbone.
        /// </summary>
        public static string txtTopologyTypeIpBackbone {
            get {
                return ResourceManager.GetString("txtTopologyTypeIpBackbone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ip mainline.
        /// </summary>
        public static string txtTopologyTypeIpMainLine {
            get {
                return ResourceManager.GetString("txtTopologyTypeIpMainLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tp.
        /// </summary>
        public static string txtTopologyTypeTp {
            get {
                return ResourceManager.GetString("txtTopologyTypeTp", resourceCulture);
            }
        }
    }
}
