// Strongly typed access to the ControllerType strings (their .resx ships beside this file).
namespace JaldeMex.Omega.Services.Resources
{
    public class ControllerType
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.Services.Resources.ControllerType", typeof(ControllerType).Assembly));

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string Fellerlynk => ResourceManager.GetString("Fellerlynk", resourceCulture);

        public static string Homelynk => ResourceManager.GetString("Homelynk", resourceCulture);

        public static string Spacelynk => ResourceManager.GetString("Spacelynk", resourceCulture);
    }
}
