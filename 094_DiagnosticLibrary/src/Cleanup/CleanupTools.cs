/*
 * Empties the log files. The log appenders first reopen their files truncated, then each log file
 * found on disk is deleted. The result is true when every found file was removed, which includes
 * finding none.
 */
using System.Collections.Generic;
using System.IO;

namespace DiagnosticLibrary.Cleanup
{
    public class CleanupTools
    {
        public static bool CleanupDiagnosticInformation()
        {
            FileSystemTools.CleanupLogging();
            List<FileInfo> logfileInfos = new List<FileInfo>(LogFile.LogFileTools.SearchForLogfiles());
            List<FileInfo> removedLogfileInfos = FileSystemTools.CleanupFileList(logfileInfos);
            return logfileInfos.Count == removedLogfileInfos.Count;
        }
    }
}
