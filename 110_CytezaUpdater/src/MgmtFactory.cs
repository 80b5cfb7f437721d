/*
 * Shared instances and well-known folders of the updater.
 */
using System;
using System.IO;

namespace Cyteza.Updater
{
    public static class MgmtFactory
    {
        private static MgmtAppConfiguration appConfiguration;

        /// <summary>
        /// The configuration of the running application, read from AppConfiguration.xml on first use.
        /// </summary>
        public static MgmtAppConfiguration MgmtAppConfiguration
        {
            get { return appConfiguration ?? (appConfiguration = new MgmtAppConfiguration()); }
        }
    }

    public static class Launcher
    {
        /// <summary>
        /// The updater folder in the common application data, shared by all launchers (created on use).
        /// </summary>
        public static string CommonAppDataDir
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYTEZA", "ETS6", "Updater");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
