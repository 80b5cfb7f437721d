using System.Globalization;
using System.Resources;

namespace lanleLor.Base.Localization
{
    /// <summary>
    /// The tool's localized texts (Localization/Strings.resx and its culture satellites).
    /// A key without a text is returned as it is.
    /// </summary>
    public class LocalizableStrings
    {
        private static readonly ResourceManager Resources =
            new ResourceManager("lanleLor.Base.Localization.Strings", typeof(LocalizableStrings).Assembly);

        public static LocalizableStrings Instance { get; } = new LocalizableStrings();

        public string this[string key] => GetString(key);

        public string GetString(string key)
        {
            return Resources.GetString(key, CultureInfo.CurrentUICulture) ?? key;
        }
    }
}
