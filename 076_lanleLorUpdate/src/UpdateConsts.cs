/*
 * Holds the fixed file and folder names shared by the update code: the binaries and temp folders,
 * the standalone updater executable, the application executables, the zip file name and the
 * assemblies listed as required by the standalone updater.
 */
namespace lanleLor.Update
{
    public class UpdateConsts
    {
        public const string BinariesFolderName = "binaries";
        public const string UpdateTempFolderName = "UpdateTemp";
        public const string StandaloneUpdaterName = "StandaloneUpdater.exe";
        public const string OldApplicationAssembly = "lanleLor.Application.exe";
        public const string ApplicationAssembly = "Application.exe";
        public const string ZipFileName = "lanleLor.zip";
        public static readonly string [] StandaloneUpdaterRequiredAssemblies = new string[] { "Utils.dll", "Tool.Version.dll", "Log.dll" };
    }
}
