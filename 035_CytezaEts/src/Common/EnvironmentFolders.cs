using System;

namespace Cyteza.Ets.Common
{
    /// <summary>
    /// System provided folders
    /// These have to be read at runtime! Writing them inside MSI components won't work since
    /// they can be moved by the user and will then resolve to an invalid path.
    /// </summary>
    public static class EnvironmentFolders
    {
        /// <summary>
        /// Gets the environment provided ProgramFiles(x86) path.
        /// </summary>
        public static string ProgramFilesX86Path => Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86, Environment.SpecialFolderOption.Create);

        /// <summary>
        /// Gets the environment provided CommonApplicationData path.
        /// </summary>
        public static string CommonAppDataPath => Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData, Environment.SpecialFolderOption.Create);

        /// <summary>
        /// Gets the environment provided LocalApplicationData path.
        /// </summary>
        public static string LocalAppDataPath => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);

        /// <summary>
        /// Gets the environment provided RoamingApplicationData path.
        /// </summary>
        public static string RoamingAppDataPath => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);

        /// <summary>
        /// Gets the environment provided CommonDocuments path.
        /// </summary>
        public static string CommonDocumentsPath => Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments, Environment.SpecialFolderOption.Create);

        /// <summary>
        /// Gets the environment provided Temp path.
        /// </summary>
        public static string TempPath => global::System.IO.Path.GetTempPath();
    }
}
