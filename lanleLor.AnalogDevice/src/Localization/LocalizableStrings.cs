using System.Windows;

namespace lanleLor.AnalogDevice.Localization
{
    /// <summary>The texts shared by the analog device extensions (a resource dictionary of this assembly).</summary>
    public static class LocalizableStrings
    {
        public static readonly ResourceDictionary Messages = new ResourceDictionary
        {
            Source = new System.Uri("pack://application:,,,/Extension.AnalogDevice;component/Localization/LocalizableStrings.xaml", System.UriKind.RelativeOrAbsolute)
        };

        /// <summary>The text of the key, or the key when the dictionary has none.</summary>
        public static string Localized(string key)
        {
            return Messages.Contains(key) ? Messages[key].ToString() : key;
        }
    }
}
