/*
 * Loads AppConfiguration.xml from Utility.CurrentDirectory, after checking its signature, and
 * exposes settings from its appUpdater.UpdaterConfiguration section. The parsed document is held
 * in a static property, so the first successful construction loads it and later instances reuse
 * it. Server locations prefer a non-empty ServerPath value under the HKLM registry key over the
 * configured xmlServerPath. BaseDir falls back to a folder under CommonApplicationData, created on
 * demand, and appends tempDir when one is configured.
 */
using System.Xml.Serialization;
using System.IO;
using Microsoft.Win32;
using System;
using System.Xml.Schema;
using Cyteza.Updater.Xsd.AppConfiguration;
using Cyteza.Updater.Utilities;

namespace Cyteza.Updater
{
    public class MgmtAppConfiguration
    {
        private static readonly string appConfigurationFile = "AppConfiguration.xml";
        private static readonly string LocalMachine_SubKey = @"Software\CYTEZA\AutomatedUpdate";
        private static readonly string LocalMachine_Key_TestServerPath = @"ServerPath";

        /// <summary>
        /// Shared by every instance; all getters below read through it and assume the constructor
        /// has loaded it.
        /// </summary>
        private static configuration AppConfiguration { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MgmtAppConfiguration"/> class.
        /// </summary>
        public MgmtAppConfiguration()
        {
            // The file is read only while the static is still null, so edits to the file after the
            // first successful load are not picked up.
            if (AppConfiguration == null)
            {
                // The signature is checked before any parsing. On failure, ValidationException is
                // thrown and AppConfiguration stays null, so the next construction tries again.
                if (!Utility.ValidateSignatureOfFile(AppConfigurationFile))
                {
                    throw new ValidationException(string.Format("Validation of file {0} failed.", AppConfigurationFile));
                }
                using (StreamReader sr = new StreamReader(AppConfigurationFile))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(configuration));
                    AppConfiguration = serializer.Deserialize(sr) as configuration;
                }
            }
        }
        #region public
        /// <summary>
        /// Gets the polling.
        /// </summary>
        public string Polling
        {
            get
            {
                // These getters walk nested elements without null checks, so a missing element in
                // the file surfaces as NullReferenceException.
                return AppConfiguration.appUpdater.UpdaterConfiguration.polling.value;
            }
        }

        /// <summary>
        /// Gets the app configuration file.
        /// </summary>
        /// <value>The app configuration file.</value>
        public static string AppConfigurationFile
        {
            get
            {
                return Path.Combine(Utility.CurrentDirectory, appConfigurationFile);
            }
        }

        /// <summary>
        /// Gets the type name of the downloader.
        /// </summary>
        /// <value>The name of the type.</value>
        public string DownloaderTypeName
        {
            get { return AppConfiguration.appUpdater.UpdaterConfiguration.downloader.type; }
        }

        /// <summary>
        /// Gets the application ID.
        /// </summary>
        /// <value>The application ID.</value>
        public string ApplicationId
        {
            get { return AppConfiguration.appUpdater.UpdaterConfiguration.application.applicationId; }
        }

        /// <summary>
        /// Gets the base dir.
        /// </summary>
        public string BaseDir
        {
            get
            {
                string dir = AppConfiguration.appUpdater.UpdaterConfiguration.application.client.baseDir;
                if (string.IsNullOrEmpty(dir))
                {
                    // An empty or missing baseDir falls back to
                    // <CommonApplicationData>\CYTEZA\ETS4\Updater.
                    dir = AppDataPath();
                }

                string temp = AppConfiguration.appUpdater.UpdaterConfiguration.application.client.tempDir; 
                if (!string.IsNullOrEmpty(temp))
                {
                    // Example: with baseDir empty and tempDir Temp, the result is
                    // <CommonApplicationData>\CYTEZA\ETS4\Updater\Temp. If tempDir is a rooted
                    // path, Path.Combine returns tempDir alone. The combined directory is not
                    // created here.
                    dir = Path.Combine(dir, AppConfiguration.appUpdater.UpdaterConfiguration.application.client.tempDir);
                }
                return dir;
            }
        }

        private string AppDataPath()
        { 
            string path = Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), @"CYTEZA\ETS4\Updater");
            // Only this fallback folder is created on demand; a configured baseDir is returned
            // without checking that it exists.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        #endregion
        #region internal
        /// <summary>
        /// Gets the URI where the <c>AppManifest.xml</c> is contained.
        /// </summary>
        internal Uri MainManifestServerUri
        {
            get
            {
                // The registry value takes priority over the configured server path.
                string testServerPath = TestServerPath;
                
                if (testServerPath == null)
                {
                    testServerPath = AppConfiguration.appUpdater.UpdaterConfiguration.application.server.xmlServerPath;
                }

                string xmlFileDir = AppConfiguration.appUpdater.UpdaterConfiguration.application.server.xmlFileDir;
                
                
                // Both the server path and the file path must be non-empty; otherwise
                // InvalidOperationException is thrown before any Uri is built.
                if (testServerPath == null || testServerPath.Length == 0 || xmlFileDir == null || xmlFileDir.Length == 0)
                {
                    throw new InvalidOperationException(@"{A517DAC4-D7B7-4cd9-B815-7BF2ED46E554}No server path defined.");
                }

                // Path.Combine inserts the platform directory separator when the server path lacks
                // a trailing one, and a rooted xmlFileDir replaces the server path entirely.
                Uri mainManifestUri = new Uri(Path.Combine(testServerPath, xmlFileDir));
                return mainManifestUri;
            }
        }

        /// <summary>
        /// Gets the server directory.
        /// </summary>
        internal string ServerDirectory
        {
            get
            {
                // Unlike MainManifestServerUri, this returns the result without an emptiness
                // check, so callers may receive null or an empty string.
                string testServerPath = TestServerPath;

                if (testServerPath == null)
                {
                    testServerPath = AppConfiguration.appUpdater.UpdaterConfiguration.application.server.xmlServerPath;
                }
                return testServerPath;
            }
        }

        /// <summary>
        /// Gets the update directory.
        /// </summary>
        internal string UpdateDirectory
        {
            get
            {
                // Takes only the directory part of xmlFileDir; for example,
                // updates\AppManifest.xml gives updates, and a bare file name gives an empty
                // string.
                return Path.GetDirectoryName(AppConfiguration.appUpdater.UpdaterConfiguration.application.server.xmlFileDir);
            }
        }

        /// <summary>
        /// Gets the application location, meaning the local directory where the executables are placed.
        /// </summary>
        public string ApplicationLocation
        {
            get
            {
                return Utility.CurrentDirectory;
            }
        }
        #endregion
        #region private

        private string TestServerPath
        {
            get
            {
                // The same lookup as in FilesCollection: read-only key, disposed after each read.
                // A non-string or empty value counts as missing and yields null.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(LocalMachine_SubKey, false))
                {
                    if (key != null)
                    {
                        string serverPath = key.GetValue(LocalMachine_Key_TestServerPath) as string;
                        if (serverPath != null && serverPath.Length > 0)
                        {
                            return serverPath;
                        }
                    }

                    return null;
                }
            }
        }

        #endregion
    }

}
