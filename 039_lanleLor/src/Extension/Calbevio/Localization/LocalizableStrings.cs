/*
 * Loads the plug-in's message dictionary from its own XAML resource and offers string lookup. A
 * missing key makes ToString throw NullReferenceException.
 */
using System;
using System.Windows;

namespace Extension.Calbevio.Localization
{
    public static class LocalizableStrings
    {
        public static string GetValue(this ResourceDictionary resourceDictionary, string key)
        {
            return resourceDictionary[key].ToString();
        }

        public static readonly ResourceDictionary Messages = new ResourceDictionary
        {
            Source = new Uri("pack://application:,,,/Extension.Calbevio;component/Localization/LocalizableStrings.xaml", UriKind.RelativeOrAbsolute)
        };
    }
}
