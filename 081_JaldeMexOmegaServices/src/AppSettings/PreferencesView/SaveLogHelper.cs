/*
 * Gathers recent diagnostic files into a fresh temporary folder, zips it and returns the zip path,
 * which the caller then owns and must delete. ExportLogs copies the application logs, the
 * installer-tool log if present and, through CopyProjectFolderFiles, project files written in the
 * last week. It then archives the folder and deletes the folder in every case. Errors are not
 * caught here and reach the caller.
 */
using System;
using NLog;
using System.IO;
using System.IO.Compression;
using JaldeMex.Omega.Configuration;

namespace JaldeMex.Omega.Services.AppSettings.PreferencesView
{
    public class SaveLogHelper : ISaveLogHelper
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public string ExportLogs()
        {
            var configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

            _logger.Info("Log files export started.");

            string tempDirectory = null;
            try
            {
                // A random subfolder of the temp path, so each export starts from an empty folder.
                tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                _logger.Info("Temporary directory: " + tempDirectory);
                Directory.CreateDirectory(tempDirectory);

                // omega log files
                string logDirectory = Path.Combine(configSettings.UserDataFolder, configSettings.JalnetixLogFolderName);

                // Copy omega log files
                foreach (string fileName in Directory.EnumerateFiles(logDirectory, Path.GetFileNameWithoutExtension(configSettings.LogFileName) + "*"))
                {
                    // The pattern is the log file name without extension plus "*", so for a
                    // LogFileName of "x.log", "x*" also picks up files like "x.1.log". A missing
                    // log directory makes EnumerateFiles throw and aborts the export.
                    File.Copy(fileName, Path.Combine(tempDirectory, Path.GetFileName(fileName)));
                }

                // ETS log file
                string etsLogFilePath = Path.Combine(configSettings.ETSFolder, "log", configSettings.ETSLogFileName);
                if (!File.Exists(etsLogFilePath))
                {
                    // A missing installer-tool log is only warned about; the export carries on
                    // without it.
                    _logger.Warn("ETS log file " + etsLogFilePath + " has not been created yet.");
                }
                else
                {
                    File.Copy(etsLogFilePath, Path.Combine(tempDirectory, configSettings.ETSLogFileName));
                }

                CopyProjectFolderFiles(tempDirectory);

                // Create temporary archive
                string tempArchiveFile = tempDirectory + configSettings.ZipFileExtension;
                // The archive path is the folder path plus ZipFileExtension, a sibling of the
                // folder rather than inside it, so it survives the folder's deletion.
                ZipFile.CreateFromDirectory(tempDirectory, tempArchiveFile);
                return tempArchiveFile;
            }
            finally
            {
                if (tempDirectory != null)
                {
                    // Runs on success and failure alike; the recursive delete removes the copies
                    // but not the sibling archive.
                    Directory.Delete(tempDirectory, true);
                }

                _logger.Info("Log files export finished.");
            }
        }

        public void CopyProjectFolderFiles(string tempDirectory)
        {
            var configSettings = DIHelper.GetRequiredService<IConfigSettings>() as IConfigSettings;

            string projectDirectory = configSettings.OmegaProjectFolderPath;

            if (!Directory.Exists(projectDirectory))
            {
                // Without a project folder no project files are added and the export continues.
                return;
            }

            foreach (string fileName in Directory.EnumerateFiles(projectDirectory))
            {
                var absoluteFilePath = Path.Combine(projectDirectory, fileName);
                var lastWriteTime = File.GetLastWriteTime(absoluteFilePath);
                var today = DateTime.Today;
                // The cut-off is midnight seven days before today, so any file written on that day
                // or later is copied, up to eight calendar days in all. Only top-level files are
                // considered.
                var dateLimit = today.AddDays(-7);
                if(lastWriteTime >= dateLimit)
                    File.Copy(absoluteFilePath, Path.Combine(tempDirectory, Path.GetFileName(absoluteFilePath)));
            }
        }
    }
}
