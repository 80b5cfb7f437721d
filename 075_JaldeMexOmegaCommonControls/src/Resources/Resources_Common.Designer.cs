// Strongly typed access to the Resources_Common strings (their .resx ships beside this file).
namespace JaldeMex.Omega.Common.Controls.Resources
{
    public class Resources_Common
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.Common.Controls.Resources.Resources_Common", typeof(Resources_Common).Assembly));

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string titleWarning => ResourceManager.GetString("titleWarning", resourceCulture);
    }
}
