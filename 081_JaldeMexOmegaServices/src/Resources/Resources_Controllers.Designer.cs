// Strongly typed access to the Resources_Controllers strings (their .resx ships beside this file).
namespace JaldeMex.Omega.Services.Resources
{
    public partial class Resources_Controllers
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.Services.Resources.Resources_Controllers", typeof(Resources_Controllers).Assembly));

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string txtErrorHybridModule => ResourceManager.GetString("txtErrorHybridModule", resourceCulture);

        public static string txtErrorPowerSupply => ResourceManager.GetString("txtErrorPowerSupply", resourceCulture);

        public static string txtErrorTitle => ResourceManager.GetString("txtErrorTitle", resourceCulture);

        public static string txtMobileAppUrl => ResourceManager.GetString("txtMobileAppUrl", resourceCulture);

        public static string txtUnableToAddControllerNotInCatalog => ResourceManager.GetString("txtUnableToAddControllerNotInCatalog", resourceCulture);
    }
}
