/*
 * Answers whether a program is installed, and which version, by scanning the uninstall entries
 * under HKEY_LOCAL_MACHINE. The static constructor fixes the uninstall key path once per process.
 * Both public methods then walk its subkeys the same way, comparing each entry's DisplayName
 * against a name prefix and stopping at the first entry that qualifies.
 */
namespace JaldeMex.AppPreferences
{
    using System;
    using Microsoft.Win32;

    /// <summary>
    /// Helper class to manipulate the Windows registry
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// The path to the key containing information about each installed program
        /// </summary>
        private static readonly string KeyName;

        /// <summary>
        /// Initializes static members of the <see cref="RegistryHelper"/> class.
        /// </summary>
        static RegistryHelper()
        {
            // The path is chosen once from the operating system and process bitness. Only a 64-bit
            // process on a 64-bit OS reads the Wow6432Node path; every other combination reads the
            // plain path.
            if (Environment.Is64BitOperatingSystem && Environment.Is64BitProcess)
            {
                KeyName = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall";
            }
            else
            {
                KeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            }
        }

        /// <summary>
        /// Determines whether the specified product is installed.
        /// </summary>
        /// <param name="productName">The name of the product, e.g. jalneTix</param>
        /// <returns>
        /// A value indicating whether the product is installed
        /// </returns>
        public static bool IsProductInstalled(string productName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                // Subkeys are visited in the order the registry returns them, so when several
                // entries share the prefix, the first one visited decides the result.
                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    using (var subKey = key.OpenSubKey(subKeyName))
                    {
                        // Entries without a string DisplayName are skipped, and the pattern test
                        // also keeps a null value from reaching StartsWith.
                        if (!(subKey.GetValue("DisplayName") is string displayName))
                        {
                            continue;
                        }

                        // StartsWith(string) is case-sensitive and uses the current culture, so
                        // "CYTEZA ETS6" matches any DisplayName that begins with those characters,
                        // whatever follows.
                        if (displayName.StartsWith(productName))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the version of the specified installed product.
        /// </summary>
        /// <param name="productName">The name of the product, e.g. jalneTix</param>
        /// <returns>The product's current version</returns>
        public static Version GetInstalledProductVersion(string productName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                foreach (string subKeyName in key.GetSubKeyNames())
                {
                    using (var subKey = key.OpenSubKey(subKeyName))
                    {
                        if (!(subKey.GetValue("DisplayName") is string displayName))
                        {
                            continue;
                        }

                        // Both conditions must hold. An entry that matches the prefix but has no
                        // string DisplayVersion is passed over, and the search goes on.
                        if (displayName.StartsWith(productName) && subKey.GetValue("DisplayVersion") is string displayVersion)
                        {
                            // The first entry with both values ends the search even if its version
                            // text does not parse; in that case the result is null and later
                            // entries are not tried.
                            return Version.TryParse(displayVersion, out var version) ? version : null;
                        }
                    }
                }
            }

            return null;
        }
    }
}
