/*
 * Finds out whether ETS5 or ETS6 is installed and which add-in apps their data folders hold.
 * Installation is checked through the injected registry helper. App lists and versions come from
 * the file system under ProgramData, in CYTEZA\ETS5 or CYTEZA\ETS6 and then Apps\AddIns. Each add-in
 * folder name is an app id, and one id table maps an id both to a display name and to the assembly
 * whose file version is read.
 */
using JaldeMex.Omega.Ets;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace JaldeMex.Omega.AppPreferences.Ets
{
    public class EtsHelper : IEtsHelper
    {
        private global::JaldeMex.AppPreferences.IRegistryHelper registryHelper;
        /// <summary>
        /// Root for every data path, the common application data folder by default; setting it
        /// redirects all later lookups, for example to a test folder.
        /// </summary>
        public string ProgramData { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        public EtsHelper(global::JaldeMex.AppPreferences.IRegistryHelper registryHelper)
        {
            this.registryHelper = registryHelper;
        }
        
        /// <summary>
        /// Returns folder names, not full paths, from Apps\AddIns, and an empty list when that
        /// folder is missing. An unsupported version throws InvalidOperationException from
        /// GetEtsDataPath, and the catch passes it on unchanged.
        /// </summary>
        public List<string> GetEtsApps(EtsVersionEnum etsVersion)
        {
            try
            {
                var appAddinPath = Path.Combine(GetEtsDataPath(etsVersion), "Apps", "AddIns");
                if (Directory.Exists(appAddinPath))
                {
                    return Directory.GetDirectories(appAddinPath).Select(d => Path.GetFileName(d)).ToList();
                }
                else
                {
                    return new List<string>();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Throws for an id that is not in the table, when the assembly file is missing, or when
        /// its FileVersion is null or not a valid version string.
        /// </summary>
        public Version GetEtsAppVersion(EtsVersionEnum etsVersion, string id)
        {
            return Version.Parse(FileVersionInfo.GetVersionInfo(GetEtsAppAssembly(etsVersion, id)).FileVersion);
        }

        /// <summary>
        /// Two ids map to each name. This table must list the same ids as GetEtsAppAssembly, and
        /// any other id gives "&lt;unknown&gt;" instead of an error.
        /// </summary>
        public string EtsAppIdToName(string appId)
        {
            switch (appId)
            {
                case "M0064-A0080":
                case "M0064-A0171":
                    return "jalneTix CYTEZA Expert";
                case "M0064-A009C":
                case "M0064-A0172":
                    return "jalneTix CYTEZA Expert Student";
                case "M0064-A0058":
                case "M0064-A0191":
                    return "jalneTix remote configuration";
                default:
                    return "<unknown>";
            }
        }

        public bool EtsInstalled(EtsVersionEnum etsVersion)
        {
            switch (etsVersion)
            {
                case EtsVersionEnum.ETS5:
                    return registryHelper.IsProductInstalled("CYTEZA ETS5");
                case EtsVersionEnum.ETS6:
                    return registryHelper.IsProductInstalled("CYTEZA ETS6");
                default:
                    throw new InvalidOperationException("Invalid ETS version!");
            }
        }

        private string GetEtsDataPath(EtsVersionEnum etsVersion)
        {
            switch (etsVersion)
            {
                case EtsVersionEnum.ETS5:
                    return Path.Combine(ProgramData, @"CYTEZA\ETS5");
                case EtsVersionEnum.ETS6:
                    return Path.Combine(ProgramData, @"CYTEZA\ETS6");
                default:
                    throw new InvalidOperationException("Invalid ETS version!");
            }
        }

        private string GetEtsAppAssembly(EtsVersionEnum etsVersion, string appId)
        {
            var etsAppPath = Path.Combine(GetEtsDataPath(etsVersion), "Apps", "AddIns");
            switch (appId)
            {
                case "M0064-A0080":
                case "M0064-A0171":
                    return Path.Combine(etsAppPath, appId, "JaldeMex.jalneTix.CYTEZAExpert.dll");
                case "M0064-A009C":
                case "M0064-A0172":
                    return Path.Combine(etsAppPath, appId, "JaldeMex.jalneTix.CYTEZAStudent.dll");
                case "M0064-A0058":
                case "M0064-A0191":
                    return Path.Combine(etsAppPath, appId, "Omega.Core.Configuration.Ets.App.dll");

                default:
                    throw new InvalidOperationException("Unknown ETS application ID " + appId + "!");
            }
        }
    }
}
