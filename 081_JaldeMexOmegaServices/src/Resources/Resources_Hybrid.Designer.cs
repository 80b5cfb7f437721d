// Strongly typed access to the Resources_Hybrid strings (their .resx ships beside this file).
namespace JaldeMex.Omega.Services.Resources
{
    public class Resources_Hybrid
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.Services.Resources.Resources_Hybrid", typeof(Resources_Hybrid).Assembly));

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string errorAutomaticNetworkCloseTimeIsNotANumber => ResourceManager.GetString("errorAutomaticNetworkCloseTimeIsNotANumber", resourceCulture);

        public static string errorAutomaticNetworkCloseTimeIsOutOfValidRange => ResourceManager.GetString("errorAutomaticNetworkCloseTimeIsOutOfValidRange", resourceCulture);

        public static string errorFailedToConnectToTheController => ResourceManager.GetString("errorFailedToConnectToTheController", resourceCulture);

        public static string errorNetworkKeyIsInvalid => ResourceManager.GetString("errorNetworkKeyIsInvalid", resourceCulture);

        public static string errorPanIdIsNotANumber => ResourceManager.GetString("errorPanIdIsNotANumber", resourceCulture);

        public static string errorPanIdIsOutOfRange => ResourceManager.GetString("errorPanIdIsOutOfRange", resourceCulture);

        public static string errorTheControllerReturnedChannelWhichIsNotASupportedChannel => ResourceManager.GetString("errorTheControllerReturnedChannelWhichIsNotASupportedChannel", resourceCulture);

        public static string questionAreYouSureYouWantToChangeTheControllerHybridSettings => ResourceManager.GetString("questionAreYouSureYouWantToChangeTheControllerHybridSettings", resourceCulture);

        public static string txtConfirmation => ResourceManager.GetString("txtConfirmation", resourceCulture);

        public static string txtError => ResourceManager.GetString("txtError", resourceCulture);
    }
}
