using System.Globalization;
using System.Resources;

namespace lanleLor.SBus.Localization
{
    /// <summary>
    /// Texts of the S-bus editor (Strings.resx), in the current UI culture.
    /// </summary>
    public static class LocalizableStrings
    {
        private static readonly ResourceManager ResourceManager = new ResourceManager("lanleLor.SBus.Localization.Strings", typeof(LocalizableStrings).Assembly);

        public static string Localized(string key)
        {
            return ResourceManager.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }
    }
}
