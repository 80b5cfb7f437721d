// Strongly typed access to the ControllerLanguage strings (their .resx ships beside this file).
namespace JaldeMex.Omega.Services.Resources
{
    public class ControllerLanguage
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.Services.Resources.ControllerLanguage", typeof(ControllerLanguage).Assembly));

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string Bulgarian => ResourceManager.GetString("Bulgarian", resourceCulture);

        public static string Chinese => ResourceManager.GetString("Chinese", resourceCulture);

        public static string Czech => ResourceManager.GetString("Czech", resourceCulture);

        public static string Danish => ResourceManager.GetString("Danish", resourceCulture);

        public static string Dutch => ResourceManager.GetString("Dutch", resourceCulture);

        public static string English => ResourceManager.GetString("English", resourceCulture);

        public static string French => ResourceManager.GetString("French", resourceCulture);

        public static string German => ResourceManager.GetString("German", resourceCulture);

        public static string Greek => ResourceManager.GetString("Greek", resourceCulture);

        public static string Hungarian => ResourceManager.GetString("Hungarian", resourceCulture);

        public static string Italian => ResourceManager.GetString("Italian", resourceCulture);

        public static string Polish => ResourceManager.GetString("Polish", resourceCulture);

        public static string Portuguese => ResourceManager.GetString("Portuguese", resourceCulture);

        public static string Russian => ResourceManager.GetString("Russian", resourceCulture);

        public static string Spanish => ResourceManager.GetString("Spanish", resourceCulture);

        public static string Swedish => ResourceManager.GetString("Swedish", resourceCulture);

        public static string Turkish => ResourceManager.GetString("Turkish", resourceCulture);
    }
}
