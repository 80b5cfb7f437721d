// Strongly typed access to the Resources_ErrorManagment strings (their .resx ships beside this file).
namespace JaldeMex.Omega.Services.Resources
{
    public class Resources_ErrorManagment
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("JaldeMex.Omega.Services.Resources.Resources_ErrorManagment", typeof(Resources_ErrorManagment).Assembly));

        public static global::System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        public static string msgApplicationCrashDescription => ResourceManager.GetString("msgApplicationCrashDescription", resourceCulture);

        public static string msgApplicationCrashHeader => ResourceManager.GetString("msgApplicationCrashHeader", resourceCulture);

        public static string msgApplicationCrashInCrashDescription => ResourceManager.GetString("msgApplicationCrashInCrashDescription", resourceCulture);

        public static string msgApplicationCrashInCrashHeader => ResourceManager.GetString("msgApplicationCrashInCrashHeader", resourceCulture);

        public static string msgApplicationCrashWindowTitle => ResourceManager.GetString("msgApplicationCrashWindowTitle", resourceCulture);

        public static string msgUnhandledExceptionDescription => ResourceManager.GetString("msgUnhandledExceptionDescription", resourceCulture);

        public static string msgUnhandledExceptionHeader => ResourceManager.GetString("msgUnhandledExceptionHeader", resourceCulture);
    }
}
