/*
 * Locates per-version ETS data under the common application data folder and inspects the add-ins
 * installed there. GetEtsDataPath maps a version to ProgramData\CYTEZA\ETS5 or ETS6, and the add-in
 * folder is that path plus Apps\AddIns. The folder names found there are the application IDs.
 * Those IDs feed GetEtsAppVersion, which maps each known ID to its assembly file and reads its
 * file version, while EtsAppIdToName maps the same IDs to display names. Whether ETS itself is
 * installed is checked separately, through registry product names.
 */
namespace JaldeMex.Omega.AppPreferences.Ets
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Omega.Ets;
    using JaldeMex.AppPreferences;

    /// <summary>
    /// Helper class to get jalneTix information
    /// </summary>
    public static class EtsHelper
    {
        /// <summary>
        /// Gets or sets the program data path.
        /// </summary>
        /// <value>
        /// The program data path.
        /// </value>
        public static string ProgramData { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        /// <summary>
        /// Gets the currently loaded external application IDs
        /// </summary>
        /// <param name="etsVersion">The ETS version</param>
        /// <returns>
        /// The list of application IDs
        /// </returns>
        public static List<string> GetEtsApps(EtsVersionEnum etsVersion)
        {
            try
            {
                // The path is built from the settable ProgramData property, so assigning it
                // redirects this lookup and every other path built here. An unsupported version
                // throws InvalidOperationException before any disk access.
                string path = Path.Combine(GetEtsDataPath(etsVersion), "Apps", "AddIns");

                // A missing add-in folder yields an empty list rather than an exception.
                if (Directory.Exists(path))
                {
                    // Only the last segment of each subdirectory path is kept, e.g.
                    // ...\Apps\AddIns\M0064-A0171 gives "M0064-A0171"; plain files in the folder
                    // are ignored.
                    return Directory.GetDirectories(path).Select(d => Path.GetFileName(d)).ToList();
                }

                return new List<string>();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets the external application version.
        /// </summary>
        /// <param name="etsVersion">The ETS version</param>
        /// <param name="id">The application ID</param>
        /// <returns>The application version</returns>
        public static Version GetEtsAppVersion(EtsVersionEnum etsVersion, string id)
        {
            return Version.Parse(System.Diagnostics.FileVersionInfo.GetVersionInfo(GetEtsAppAssembly(etsVersion, id)).FileVersion);
        }

        /// <summary>
        /// Returns the product name for the specified application ID
        /// </summary>
        /// <param name="appId">The application ID</param>
        /// <returns>The product name</returns>
        public static string EtsAppIdToName(string appId)
        {
            // Each product has two IDs, and these pairs must stay the same as the ones in
            // GetEtsAppAssembly. Unlike that method, an unknown ID here returns a placeholder name
            // instead of throwing.
            switch (appId)
            {
                case "M0064-A0080":
                case "M0064-A0171":
                    return "jalneTix Expert";
                case "M0064-A009C":
                case "M0064-A0172":
                    return "jalneTix Student";
                case "M0064-A0058":
                case "M0064-A0191":
                    return "jalneTix remote configuration";

                default:
                    return "<unknown>";
            }
        }

        /// <summary>
        /// Determines whether ETS is installed for the specified version.
        /// </summary>
        /// <param name="etsVersion">The ets version.</param>
        /// <exception cref="InvalidOperationException">Invalid ETS version!</exception>
        public static bool EtsInstalled(EtsVersionEnum etsVersion)
        {
            // Only ETS5 and ETS6 are recognised. The registry check is a prefix match, so any
            // uninstall entry whose display name begins with the given text counts.
            switch (etsVersion)
            {
                case EtsVersionEnum.ETS5:
                    return RegistryHelper.IsProductInstalled("CYTEZA ETS5");

                case EtsVersionEnum.ETS6:
                    return RegistryHelper.IsProductInstalled("CYTEZA ETS6");

                default:
                    throw new InvalidOperationException("Invalid ETS version!");
            }
        }

        /// <summary>
        /// Gets the ETS data path.
        /// </summary>
        /// <param name="etsVersion">The ETS version.</param>
        private static string GetEtsDataPath(EtsVersionEnum etsVersion)
        {
            switch (etsVersion)
            {
                case EtsVersionEnum.ETS5:
                    return Path.Combine(ProgramData, "CYTEZA", "ETS5");

                case EtsVersionEnum.ETS6:
                    return Path.Combine(ProgramData, "CYTEZA", "ETS6");

                default:
                    throw new InvalidOperationException("Invalid ETS version!");
            }
        }

        /// <summary>
        /// Gets the path to the assembly belonging to an external application
        /// </summary>
        /// <param name="etsVersion">The ETS version</param>
        /// <param name="appId">The application ID</param>
        /// <returns>The path to the external application assembly</returns>
        private static string GetEtsAppAssembly(EtsVersionEnum etsVersion, string appId)
        {
            string path = Path.Combine(GetEtsDataPath(etsVersion), "Apps", "AddIns");

            // The file name depends only on which ID pair matched, while the folder is the exact
            // ID. Both IDs of a product therefore point to the same file name in different
            // folders.
            switch (appId)
            {
                case "M0064-A0080":
                case "M0064-A0171":
                    return Path.Combine(path, appId, "JaldeMex.jalneTix.CYTEZAExpert.dll");

                case "M0064-A009C":
                case "M0064-A0172":
                    return Path.Combine(path, appId, "JaldeMex.jalneTix.CYTEZAStudent.dll");

                case "M0064-A0058":
                case "M0064-A0191":
                    return Path.Combine(path, appId, "Omega.Core.Configuration.Ets.App.dll");

                default:
                    throw new InvalidOperationException("Unknown ETS application ID " + appId + "!");
            }
        }
    }
}
