/*
 * Resolves the folders and files the update uses. The temp and updater folder names, the
 * description file name and the source location come from settings. The destination and current
 * binaries paths are derived from the executing assembly's folder or from an explicit appLocation.
 * The constructor runs Setup at once, so the properties are filled before the object is returned,
 * and the computed path properties combine the current values each time they are read.
 */
using System;
using System.IO;
using System.Reflection;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Logger;
using lanleLor.Configuration;

namespace lanleLor.Update
{
    public class UpdateConfiguration : IUpdateConfiguration
    {
        private static readonly Logger Log = Logger.GetLogger();
        private readonly ISettingsManager _settingsManager;
        private readonly string _appLocation;

        public UpdateConfiguration(ISettingsManager settingsManager, string appLocation = null)
        {
            _settingsManager = settingsManager;
            _appLocation = appLocation;
            Setup();
            Log.LogInfo("DestinationLocation in UpdateConfiguration has been set to : {0}", DestinationLocation);
        }

        public void Setup()
        {
            // Without a settings manager the four setting-backed properties keep their current
            // values, which are null on first setup, and Path.Combine then throws when a path
            // built from them is read.
            if (_settingsManager != null)
            {
                UpdateTempDirectoryName =
                    _settingsManager.GetValue<string>("Update temp directory name", false);
                UpdaterFolderName = _settingsManager.GetValue<string>("Updater directory name", false);
                UpdateDescriptionFileName =
                    _settingsManager.GetValue<string>("Update description file", false);
                SourceLocation =
                    _settingsManager.GetValue<string>("Update source location", false);
            }

            SetupUponUpdateVersion();
        }

        private void SetupUponUpdateVersion()
        {
            // CodeBase is a file URI; UriBuilder plus UnescapeDataString turn it into a local
            // path, so an escaped %20 becomes a space again.
            var codeBase = Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(codeBase);
            string path = Uri.UnescapeDataString(uri.Path);
            DirectoryInfo applicationLocation = new DirectoryInfo(Path.GetDirectoryName(path));

            // When the assembly sits in a folder named exactly binaries, the install root is its
            // parent, e.g. C:\App\binaries gives C:\App; otherwise the assembly folder itself is
            // the root, and a given appLocation overrides both.
            if (applicationLocation.Name == "binaries")
            {
                DestinationLocation = _appLocation ?? applicationLocation.Parent.FullName;
            }
            else
            {
                DestinationLocation = _appLocation ?? applicationLocation.FullName;
            }

            // Unlike DestinationLocation, this starts from the assembly folder itself (or
            // appLocation) and is then adjusted by the comparison below.
            BinariesCurrentAbsolutePath = _appLocation ?? applicationLocation.FullName;

            // Ordinal comparison of two fixed strings: they first differ at the fifth character,
            // '5' against '1', so the result is positive and the UpdateTemp\binaries branch runs,
            // e.g. C:\App\binaries becomes C:\App\binaries\UpdateTemp\binaries.
            var comparison = string.Compare("1.9.56.0", "1.9.1.0", StringComparison.Ordinal);
            if (comparison == 0)
            {
                BinariesCurrentAbsolutePath = Path.Combine(BinariesCurrentAbsolutePath, "binaries", "UpdateTemp", "binaries");
                return;
            }

            if (comparison > 0)
            {
                BinariesCurrentAbsolutePath = Path.Combine(BinariesCurrentAbsolutePath, "UpdateTemp", "binaries");
            }
        }

        public string SourceLocation { get; set; }
        public string UpdateDescriptionFileName { get; set; }
        public string DestinationLocation { get; private set; }
        public string UpdateTempDirectoryName { get; set; }
        public string UpdaterFolderName { get; set; }
        /// <summary>
        /// These derived paths sit under DestinationLocation\binaries, not under
        /// BinariesCurrentAbsolutePath.
        /// </summary>
        public string UpdateTempDirectoryAbsolutePath => Path.Combine(DestinationLocation, "binaries", UpdateTempDirectoryName);
        public string UpdaterDirectoryAbsolutePath => Path.Combine(DestinationLocation, "binaries", UpdaterFolderName);
        public string BinariesCurrentAbsolutePath { get; set; }
        public string ZipLocation => Path.Combine(SourceLocation, UpdateConsts.ZipFileName);
        public string ChecksumLocation => Path.Combine(SourceLocation, "lanleLor.md5");
        public string UpdateDescriptionAbsolutePath => Path.Combine(SourceLocation, UpdateDescriptionFileName);
    }
}
