/*
 * Locates license files, taking every file in a fixed subfolder of the machine-wide common
 * application data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DiagnosticLibrary.LogFile;

namespace DiagnosticLibrary.LicenseFile
{
    public class LicenseFileTools
    {
        private static readonly string CommonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        private const string Ets4LicPath = @"CYTEZA\Licensing";
        private const string Ets4LicSearchPattern = @"*.*";

        /// <summary>
        /// This field is null until BuildLogDirectoryInfo runs, and SearchForLicensefiles rebuilds
        /// it on every call.
        /// </summary>
        public static DirectoryInfo Ets4LicDirectoryInfo;

        public static void BuildLogDirectoryInfo ()
        {
            Ets4LicDirectoryInfo = new DirectoryInfo(Path.Combine(CommonApplicationData, Ets4LicPath));
        }

        public static IEnumerable<FileInfo> SearchForLicensefiles()
        {
            List<FileInfo> listOfFileInfos = new List<FileInfo>(0);
            BuildLogDirectoryInfo();
            // A missing or unreadable folder gives an empty list, because SearchPathForFiles logs
            // the error instead of throwing.
            listOfFileInfos.AddRange(FileSystemTools.SearchPathForFiles(Ets4LicDirectoryInfo, Ets4LicSearchPattern));
            return listOfFileInfos;
        }
    }
}
