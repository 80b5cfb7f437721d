/*
 * Finds log files in two fixed folders: one under the machine-wide common program files folder,
 * matching *.hlg, and one under the current user's local application data folder, matching *.log.
 * Both folder paths are rebuilt on each search. The results are joined with the first folder's
 * files first.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace DiagnosticLibrary.LogFile
{
    public class LogFileTools
    {
        private static readonly string CommonProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
        private static readonly string UserAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

        private const string WelrotroLogPath = @"WELROTRO sc\Log";
        private const string FalconLogSearchPattern = @"*.hlg";

        private const string Ets4LogPath = @"CYTEZA\ETS4\v4.0\Log";
        private const string Ets4LogSearchPattern = @"*.log";

        /// <summary>
        /// These fields are null until BuildLogDirectoryInfo runs, and each SearchForLogfiles call
        /// replaces both of them.
        /// </summary>
        public static DirectoryInfo WelrotroLogDirectoryInfo;

        public static DirectoryInfo Ets4LogDirectoryInfo;

        public static void BuildLogDirectoryInfo ()
        {
            WelrotroLogDirectoryInfo = new DirectoryInfo(Path.Combine(CommonProgramFiles, WelrotroLogPath));
            Ets4LogDirectoryInfo = new DirectoryInfo(Path.Combine(UserAppData, Ets4LogPath));
        }

        public static IEnumerable<FileInfo> SearchForLogfiles()
        {
            List<FileInfo> listOfFileInfos = new List<FileInfo>(0);
            BuildLogDirectoryInfo();
            // A folder that does not exist adds nothing, since SearchPathForFiles logs the problem
            // and returns an empty list.
            listOfFileInfos.AddRange(FileSystemTools.SearchPathForFiles(WelrotroLogDirectoryInfo, FalconLogSearchPattern));
            listOfFileInfos.AddRange(FileSystemTools.SearchPathForFiles(Ets4LogDirectoryInfo, Ets4LogSearchPattern));
            return listOfFileInfos;
        }
    }
}
