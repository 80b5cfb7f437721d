/*
 * Reads the manifests recorded as applied under HKLM\Software\CYTEZA\AutomatedUpdate\AppliedManifests
 * (one value per manifest id).
 */
using Microsoft.Win32;

namespace Cyteza.Updater
{
    public sealed class RegistryManager
    {
        private const string AppliedManifestsSubKey = @"Software\CYTEZA\AutomatedUpdate\AppliedManifests";

        private static readonly RegistryManager current = new RegistryManager();

        public static RegistryManager Current
        {
            get { return current; }
        }

        /// <summary>
        /// Returns the value stored for the manifest id, or null when it is not recorded.
        /// </summary>
        public object GetByManifestID(string manifestId)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(AppliedManifestsSubKey, false))
            {
                return key == null ? null : key.GetValue(manifestId);
            }
        }
    }
}
