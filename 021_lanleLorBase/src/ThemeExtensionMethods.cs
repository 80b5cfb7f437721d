/*
 * Switches the application between dark and light colour sets by swapping merged resource
 * dictionaries.
 */
using System;
using System.Linq;
using System.Windows;

namespace lanleLor.Base
{
    public static class ThemeExtensionMethods
    {
        public static void Apply(this Theme theme)
        {
            // The counterpart theme's dictionary is built only to obtain its Source URI for
            // matching.
            var resourceDictionaryToBeUnloaded = new ResourceDictionary
            {
                Source = new Uri((theme == Theme.Dark) ? @"pack://application:,,,/GUI;component/Themes/DravevioLightThemeColors.xaml" : @"pack://application:,,,/GUI;component/Themes/DravevioDarkThemeColors.xaml", UriKind.Absolute)
            };

            var resourceDictionaryToBeLoaded = new ResourceDictionary
            {
                Source = new Uri((theme == Theme.Dark) ? @"pack://application:,,,/GUI;component/Themes/DravevioDarkThemeColors.xaml" : @"pack://application:,,,/GUI;component/Themes/DravevioLightThemeColors.xaml", UriKind.Absolute)
            };

            // The old dictionary is found by its Source. Removing it before adding the new one
            // keeps a single colour set, since WPF lets the last merged dictionary win on
            // duplicate keys.
            Application.Current.Resources.MergedDictionaries.Remove(Application.Current.Resources.MergedDictionaries.FirstOrDefault(d => d.Source == resourceDictionaryToBeUnloaded.Source));
            Application.Current.Resources.MergedDictionaries.Add(resourceDictionaryToBeLoaded);
        }
    }
}
