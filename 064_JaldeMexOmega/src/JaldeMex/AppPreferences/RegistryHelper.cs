/*
 * Looks up installed programs by reading the Uninstall entries under HKEY_LOCAL_MACHINE. The
 * constructor picks the key path once. Both query methods then walk its subkeys in registry order
 * and match each DisplayName against a name prefix, and the first matching entry decides the
 * answer.
 */
using Microsoft.Win32;
using System;

namespace JaldeMex.AppPreferences
{
    public class RegistryHelper : IRegistryHelper
    {
        /// <summary>
        /// Fixed at construction. A 64-bit process on a 64-bit system reads the Wow6432Node path,
        /// and any other combination reads the plain Uninstall path.
        /// </summary>
        private readonly string KeyName;

        public RegistryHelper()
        {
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
        /// Returns true at the first subkey whose DisplayName starts with productName, using a
        /// case-sensitive, culture-sensitive prefix test, so "CYTEZA ETS6" also matches any longer
        /// name that begins with it. A missing Uninstall key, or subkeys that cannot be opened,
        /// yield false rather than an error.
        /// </summary>
        public bool IsProductInstalled(string productName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                if (key == null)
                {
                    return false;
                }

                foreach (var keyName in key.GetSubKeyNames())
                {
                    using (var subkey = key.OpenSubKey(keyName))
                    {
                        if (subkey == null)
                        {
                            continue;
                        }

                        var displayName = subkey.GetValue("DisplayName") as string;
                        if (displayName != null && displayName.StartsWith(productName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public Version GetInstalledProductVersion(string productName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(KeyName))
            {
                if (key == null)
                {
                    return null;
                }

                foreach (var keyName in key.GetSubKeyNames())
                {
                    using (var subkey = key.OpenSubKey(keyName))
                    {
                        if (subkey == null)
                        {
                            continue;
                        }

                        var displayName = subkey.GetValue("DisplayName") as string;
                        // Only the first matching entry that has a DisplayVersion string counts;
                        // matching entries without one are skipped.
                        if (displayName != null && displayName.StartsWith(productName))
                        {
                            var displayVersion = subkey.GetValue("DisplayVersion") as string;
                            if (displayVersion != null)
                            {
                                // Version.TryParse needs two to four numeric parts, so "5.7.1"
                                // gives 5.7.1 while "5.7 Build 3" gives null, and the search then
                                // stops without looking at later entries.
                                if (System.Version.TryParse(displayVersion, out var version))
                                {
                                    return version;
                                }
                                return null;
                            }
                        }
                    }
                }
            }
            return null;
        }
    }
}
