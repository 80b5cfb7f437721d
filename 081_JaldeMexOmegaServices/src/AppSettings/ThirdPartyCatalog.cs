/*
 * Manages user-defined device packages, stored as archive files with the configured extension.
 * Initialize loads every such file into LibraryManager, and also the draft folder when the
 * application runs in Designer mode; files that fail are logged and skipped. The other methods
 * find a package by checking whether its full file path contains a device id, delete a package whose
 * file name is the device id plus the extension, and remove the whole draft folder.
 */
using Welsaria.Omega.Core.Library.Catalog;
using System;
using System.IO;
using System.Linq;

namespace JaldeMex.Omega.Services.AppSettings
{
    public class ThirdPartyCatalog
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public static void Initialize()
        {
            try
            {
                var ConfigSettings = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.Omega.Configuration.IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;

                LoadCatalog(ConfigSettings.ThirdPartyDevicesFolderPath);
                // Drafts are loaded after the published packages, and only in Designer mode.
                if (ConfigSettings.ApplicationMode == JaldeMex.Omega.Configuration.ApplicationMode.Designer)
                    LoadCatalog(ConfigSettings.ThirdPartyDevicesDraftFolderPath);
            }
            catch (Exception error)
            {
                // Catches failures from the configuration lookup or the folder listing. Errors in
                // single files are handled inside LoadCatalog, so one bad file does not stop the
                // others from loading.
                logger.Error(error, "Error while initializing user defined devices catalog. \n{0}", error);
            }
        }

        private static void LoadCatalog(string catalogFolderPath)
        {
            // A missing folder is skipped, and nothing is logged.
            if (Directory.Exists(catalogFolderPath))
            {
                var ConfigSettings = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.Omega.Configuration.IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;

                // Only the top folder is searched; GetFiles with a pattern and no search option
                // ignores subfolders.
                var files = System.IO.Directory.GetFiles(catalogFolderPath, "*" + ConfigSettings.ZipFileExtension);
                logger.Info("User defined devices: {0} file(s) found", files.Length);
                foreach (var filePath in files)
                {
                    logger.Info("User defined devices: load file {0}", filePath);
                    try
                    {
                        LibraryManager.LoadFile(filePath);
                    }
                    catch (Exception error)
                    {
                        logger.Error(error, "Error while loading user defined device {0}. \n{1}", filePath, error);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the package whose file name is deviceId plus the extension and returns true. If that
        /// delete fails, the error is logged and the search moves on to the next matching file.
        /// Returns false when the folder is missing, nothing matches, or every delete fails.
        /// </summary>
        public static bool DeleteThirdPartyDevice(string deviceId)
        {
            var ConfigSettings = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.Omega.Configuration.IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;

            var folderPath = ConfigSettings.ThirdPartyDevicesFolderPath;
            if (!Directory.Exists(folderPath))
            {
                return false;
            }
            foreach (var zipFile in System.IO.Directory.GetFiles(folderPath, "*" + ConfigSettings.ZipFileExtension))
            {
                if (string.Equals(Path.GetFileName(zipFile), deviceId + ConfigSettings.ZipFileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        File.Delete(zipFile);
                        return true;
                    }
                    catch (Exception error)
                    {
                        logger.Error(error, "Error while deleting user defined device " + zipFile);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first path in GetFiles order whose full path contains deviceId.
        /// Returns null when the folder is missing or no file matches.
        /// </summary>
        public static string GetThirdPartyDeviceZipFile(string deviceId)
        {
            var ConfigSettings = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.Omega.Configuration.IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;

            var folderPath = ConfigSettings.ThirdPartyDevicesFolderPath;
            if (!Directory.Exists(folderPath))
            {
                return null;
            }
            return System.IO.Directory.GetFiles(folderPath, "*" + ConfigSettings.ZipFileExtension).FirstOrDefault(zipFile => zipFile.Contains(deviceId));
        }

        /// <summary>
        /// Removes the draft folder and everything inside it. Exceptions from Directory.Delete are
        /// not caught here.
        /// </summary>
        public static void DeleteDrafts()
        {
            var ConfigSettings = JaldeMex.Omega.Configuration.DIHelper.GetRequiredService<JaldeMex.Omega.Configuration.IConfigSettings>() as JaldeMex.Omega.Configuration.IConfigSettings;

            var folderPath = ConfigSettings.ThirdPartyDevicesDraftFolderPath;

            if (Directory.Exists(folderPath))
            {
                Directory.Delete(folderPath, true);
            }
        }
    }
}
