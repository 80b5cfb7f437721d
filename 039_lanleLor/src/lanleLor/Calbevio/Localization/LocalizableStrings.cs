/*
 * Loads this assembly's localized message dictionary and offers a string lookup on it.
 */
using System.Windows;

namespace lanleLor.Calbevio.Localization
{
    public static class LocalizableStrings
    {
        /// <summary>
        /// The dictionary indexer returns null for a missing key, so ToString then throws
        /// NullReferenceException.
        /// </summary>
        public static string GetValue(this ResourceDictionary resourceDictionary, string key)
        {
            return resourceDictionary[key].ToString();
        }

        public static readonly ResourceDictionary Messages = new ResourceDictionary
        {
            Source = new System.Uri(
                "pack://application:,,,/Extension.Calbevio;component/Localization/LocalizableStrings.xaml",
                System.UriKind.RelativeOrAbsolute)
        };
    }
}
