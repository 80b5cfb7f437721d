/*
 * File helpers shared by the other classes: listing the files in a folder, deleting a list of
 * files, truncating the files of log4net file appenders, and emptying a single file. Failures in
 * searching, deleting and truncating are logged as warnings instead of thrown, so callers get
 * partial results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using log4net.Appender;

namespace DiagnosticLibrary
{
    public class FileSystemTools
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(FileSystemTools));

        public static List<FileInfo> SearchPathForFiles(DirectoryInfo directoryInfo, string searchPattern)
        {
            List<FileInfo> listOfFileInfos = new List<FileInfo>(0);
            try
            {
                // Any exception here, such as a missing folder, is caught below, and the caller
                // then receives an empty list.
                var fileInfos = directoryInfo.GetFiles(searchPattern);
                foreach (FileInfo fileInfo in fileInfos)
                {
                    listOfFileInfos.Add(fileInfo);
                }
            }
            catch (Exception e)
            {
                Log.Warn("FileSystemTools: SearchPathForFiles => " + e.Message);
            }
            return listOfFileInfos;
        }

        public static List<FileInfo> CleanupFileList(IEnumerable<FileInfo> fileEntries)
        {
            List<FileInfo> removedFiles = new List<FileInfo>(0);
            foreach (FileInfo fi in fileEntries)
            {
                try
                {
                    // File.Delete does not throw for a file that is already gone, so such an entry
                    // still counts as removed.
                    File.Delete(fi.FullName);
                    // A file is added only after a delete that did not throw, so the returned list
                    // holds just the files the caller can treat as gone.
                    removedFiles.Add(fi);
                }
                catch (Exception e)
                {
                    string errorMessage = e.Message;
                    Log.Warn("Failed to delete file " + fi.FullName);
                    Log.Warn(errorMessage);
                }
            }

            return removedFiles;
        }

        public static void CleanupLogging()
        {
            // Only FileAppender instances are touched; other appenders are left as they are.
            foreach (IAppender appender in LogManager.GetRepository().GetAppenders())
            {
                if (appender is FileAppender)
                {
                    FileAppender fa = appender as FileAppender;
                    // The lock is released before the file is closed, so the file can be closed
                    // and reopened.
                    fa.LockingModel.ReleaseLock();
                    fa.LockingModel.CloseFile();
                    // Reopening with append set to false truncates the log file. The lock is then
                    // taken again so the appender keeps writing to the same file.
                    fa.LockingModel.OpenFile(fa.File, false, fa.Encoding);
                    fa.LockingModel.AcquireLock();
                }
            }
        }

        public static void TryToCleanFile(FileInfo fileInfo)
        {
            Log.Info("Trying to clean file " + fileInfo.FullName);
            try
            {
                // OpenWrite creates the file if it is missing, and SetLength(0) then drops all of
                // its contents.
                FileStream fileStream = fileInfo.OpenWrite();
                fileStream.SetLength(0);
                fileStream.Flush();
                fileStream.Close();
            }
            catch (Exception e)
            {
                string errorMessage = e.Message;
                Log.Warn("Failed to clean file " + fileInfo.FullName);
                Log.Warn(errorMessage);
            }
        }
    }
}
