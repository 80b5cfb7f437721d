using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;

namespace lanleLor.GUI.Utils
{
    /// <summary>Merges an extension's resource dictionary (its views) into the application's resources.</summary>
    public static class ResourceTools
    {
        /// <summary>
        /// Adds the dictionary at the pack URI to the running application's resources. Without a
        /// WPF application (a test host, or a machine without WPF) there is nothing to add it to.
        /// </summary>
        public static void AddResourceDictionary(string packUri)
        {
            try
            {
                AddToApplication(packUri);
            }
            catch (FileNotFoundException)
            {
                // WPF assemblies not present
            }
            catch (TypeLoadException)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddToApplication(string packUri)
        {
            var application = Application.Current;
            if (application == null)
                return;
            application.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(packUri, UriKind.Absolute) });
        }
    }
}
