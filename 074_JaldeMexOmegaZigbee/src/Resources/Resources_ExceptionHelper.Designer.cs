/*
 * Troubleshooting texts that the exception helpers add under a failed gateway call; the strings
 * live in Resources_ExceptionHelper.resx.
 */
namespace JaldeMex.Omega.Zigbee.Resources {

    public class Resources_ExceptionHelper {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources_ExceptionHelper() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.Zigbee.Resources.Resources_ExceptionHelper", typeof(Resources_ExceptionHelper).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string txtTroubleshootingTips {
            get {
                return ResourceManager.GetString("txtTroubleshootingTips", resourceCulture);
            }
        }

        public static string txtTroubleshootingTip401 {
            get {
                return ResourceManager.GetString("txtTroubleshootingTip401", resourceCulture);
            }
        }

        public static string txtTroubleshootingTip404 {
            get {
                return ResourceManager.GetString("txtTroubleshootingTip404", resourceCulture);
            }
        }

        public static string txtTroubleshootingTip10013 {
            get {
                return ResourceManager.GetString("txtTroubleshootingTip10013", resourceCulture);
            }
        }

        public static string txtTroubleshootingTip10060 {
            get {
                return ResourceManager.GetString("txtTroubleshootingTip10060", resourceCulture);
            }
        }

        public static string txtTroubleshootingTip10061 {
            get {
                return ResourceManager.GetString("txtTroubleshootingTip10061", resourceCulture);
            }
        }
    }
}
