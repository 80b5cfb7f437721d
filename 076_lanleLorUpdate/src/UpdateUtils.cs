/*
 * Performs one-time housekeeping after an update has been installed. PrepareFilesUpdate sets a
 * "Was recently updated" flag in the settings, and on a later call to UpdateFilesOnNewVersion that
 * flag gates the whole sequence. The sequence restores licence and terms-of-use files from
 * resources embedded in the application executable, migrates settings, deletes the updater and
 * temporary folders, and resets the update source from the branding. It finally clears the flag
 * and calls Setup on the update configuration. MainPath is computed once and cached in a static
 * field shared by all instances.
 */
namespace lanleLor.Update
{
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Security.AccessControl;

    using lanleLor.Base;
    using lanleLor.Base.Interfaces;
    using lanleLor.Base.Logger;
    using lanleLor.Configuration;
    using lanleLor.Utils.Files;

    public class UpdateUtils
    {
        private const string LicenceSubstring = "lanleLor.Application.Licences";

        private const string TermsOfUseSubstring = "lanleLor.Application.Resources";

        private const string LicenceFolderName = "Licences";

        private const string ResourcesFolderName = "Resources";

        private const string TelegramsPerSecond = "Telegrams per second";

        /// <summary>
        /// Replaces the earlier default of "4" when UpdateSettings migrates the setting.
        /// </summary>
        private const string TelegramsPerSecondDefaultValue = "6";

        private const string UpdateSourceLocation = "Update source location";

        private static string _mainPath;

        private readonly ISettingsManager _settingsManager;

        private readonly IUpdateConfiguration _updateConfiguration;

        private readonly IBranding _branding;

        private static string MainPath
        {
            get { return _mainPath ?? (_mainPath = GetMainPath()); }
        }

        public UpdateUtils(ISettingsManager settingsManager, IUpdateConfiguration configuration, IBranding branding)
        {
            _settingsManager = settingsManager;
            _updateConfiguration = configuration;
            _branding = branding;
        }

        public void PrepareFilesUpdate()
        {
            _settingsManager.SetValue("Was recently updated", true);
        }

        public void UpdateFilesOnNewVersion()
        {
            // Without the flag nothing runs, so the sequence happens once per update.
            if (!_settingsManager.GetValue<bool>("Was recently updated", false))
            {
                return;
            }

            UpdateLicences();
            UpdateTermsOfUse();
            UpdateSettings();
            RemoveDirectory(_updateConfiguration.UpdaterDirectoryAbsolutePath);
            RemoveDirectory(_updateConfiguration.UpdateTempDirectoryAbsolutePath);
            // The nested "binaries\binaries" folder under the destination is deleted along with
            // the updater folders.
            var pluginAssemblyBkpTmpFolder = Path.Combine(_updateConfiguration.DestinationLocation, "binaries\\binaries");
            RemoveDirectory(pluginAssemblyBkpTmpFolder);

            // Runs after UpdateSettings, so this replaces any update source value set by
            // UpdateSourceLocationUponBranding.
            _settingsManager.SetDefaultValue(UpdateSourceLocation, _branding.UpdateSource);
            _settingsManager.SetValue(UpdateSourceLocation, _branding.UpdateSource);

            // Cleared only after every step above has returned, so an exception earlier leaves the
            // flag set and the whole sequence runs again on the next call.
            _settingsManager.SetValue("Was recently updated", false);
            _updateConfiguration.Setup();
        }

        public void UpdateSettings()
        {
            // Only changes values still at the old "4". The default becomes "6", and the user's
            // value becomes "6" only if it also equals "4", so a user-chosen rate is kept.
            if ((string)_settingsManager.GetDefaultValue(TelegramsPerSecond) == "4")
            {
                _settingsManager.SetDefaultValue(TelegramsPerSecond, TelegramsPerSecondDefaultValue);

                if (_settingsManager.GetValue<string>(TelegramsPerSecond) == "4")
                {
                    _settingsManager.SetValue(TelegramsPerSecond, TelegramsPerSecondDefaultValue);
                }
            }

            if (_settingsManager.IsEditable(UpdateSourceLocation))
            {
                _settingsManager.SetIsEditable(UpdateSourceLocation, false);
            }

            UpdateSourceLocationUponBranding();
        }

        /// <summary>
        /// SystemException failures, such as a locked file, are logged and swallowed so the caller
        /// continues.
        /// </summary>
        public static void RemoveDirectory(string path)
        {
            try
            {
                Logger log = Logger.GetLogger();
                log.LogDebug(null, "Removing " + path);
                LocalFileManager.RemoveDirectoryIfExist(path);
            }
            catch (System.SystemException)
            {
                Logger.GetLogger().LogInfo("Could not delete the temporary file. It will be deleted the next time lanleLor is run.");
            }
        }

        private void UpdateSourceLocationUponBranding()
        {
            /*
              Set Update source location
            */
            if (string.Compare(Version.Version.VersionNumbers, "1.9.1.0", System.StringComparison.Ordinal) == 0)
            {
                if (_branding.CurrentBranding == BrandingMode.DRAVEVIO)
                {
                    _settingsManager.SetValue(UpdateSourceLocation, $"{UpdateSourceLocation} DRAVEVIO");
                }
                else if (_branding.CurrentBranding == BrandingMode.MELMENEX)
                {
                    _settingsManager.SetValue(UpdateSourceLocation, $"{UpdateSourceLocation} MELMENEX");
                }
                else if (_branding.CurrentBranding == BrandingMode.Default)
                {
                    // Same as MELMENEX
                    _settingsManager.SetValue(UpdateSourceLocation, $"{UpdateSourceLocation} MELMENEX");
                }
                else if (_branding.CurrentBranding == BrandingMode.Quasario)
                {
                    _settingsManager.SetValue(UpdateSourceLocation, $"{UpdateSourceLocation} Quasario");
                }
            }
        }

        /// <summary>
        /// Gets the application assembly.
        /// </summary>
        /// <returns>Application assembly.</returns>
        private static Assembly GetApplicationAssembly()
        {
            var appFile = typeof(UpdateUtils).Assembly.GetName().Version <= new System.Version("1.9.6.0")
                ? Path.Combine(MainPath, "lanleLor.Application.exe")
                : Path.Combine(MainPath, "Application.exe");
            return Assembly.LoadFrom(appFile);
        }

        private static void UpdateLicences()
        {
            var currentAssembly = GetApplicationAssembly();
            // Resource names are expected to start with the prefix followed by a dot. Removing the
            // prefix length plus one turns "lanleLor.Application.Licences.X.txt" into the file
            // name "X.txt".
            var resourceIds = from i in currentAssembly.GetManifestResourceNames()
                              where i.Contains(LicenceSubstring)
                              select new System.Tuple<string, string>(i.Remove(0, LicenceSubstring.Length + 1), i);

            var licencesDirectory = Path.Combine(MainPath, LicenceFolderName);
            // Only licence files not already on disk are extracted; existing ones are left as they
            // are.
            var missingFiles = (from i in resourceIds
                                let fileName = Path.Combine(licencesDirectory, i.Item1)
                                where !File.Exists(fileName)
                                select new System.Tuple<string, string>(fileName, i.Item2)).ToList();

            if (!Directory.Exists(licencesDirectory))
            {
                Directory.CreateDirectory(licencesDirectory);
            }

            missingFiles.ToList().ForEach(e => ExtractEmbeddedResource(e.Item2, Path.Combine(licencesDirectory, e.Item1), currentAssembly));
        }

        private static void UpdateTermsOfUse()
        {
            var currentAssembly = GetApplicationAssembly();
            var resourceIds = from i in currentAssembly.GetManifestResourceNames().Where(i => i.Contains(TermsOfUseSubstring))
                              select new System.Tuple<string, string>(i.Remove(0, TermsOfUseSubstring.Length + 1), i);

            var termsOfUseDirectory = Path.Combine(MainPath, ResourcesFolderName);

            if (!Directory.Exists(termsOfUseDirectory))
            {
                Directory.CreateDirectory(termsOfUseDirectory);
            }

            // Unlike licences, every terms-of-use resource is written, overwriting files already
            // present.
            resourceIds.ToList().ForEach(e => ExtractEmbeddedResource(e.Item2, Path.Combine(termsOfUseDirectory, e.Item1), currentAssembly));
        }

        private static string GetMainPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase.Replace("file:///", string.Empty))?.Replace("file:///", string.Empty).Replace(@"file:\", string.Empty) ?? string.Empty;
        }

        private static void ExtractEmbeddedResource(string resourceName, string target, Assembly assembly)
        {
            // A name with no resource stream is skipped silently. Content is copied as text
            // through a reader and a writer, and an existing target file is overwritten.
            var stream = assembly.GetManifestResourceStream(resourceName);
            if (stream == null)
            {
                return;
            }

            using (StreamReader reader = new StreamReader(stream))
            {
                using (StreamWriter writer = new StreamWriter(target))
                {
                    writer.Write(reader.ReadToEnd());
                }
            }
        }
    }
}
