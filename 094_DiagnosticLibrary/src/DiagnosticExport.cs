/*
 * Builds a zip archive from whichever public lists the caller filled before calling Export; a null
 * list is left out. Log files are added as they are. Event log entries, system information and
 * loaded assemblies are first written as text to temporary files and then renamed inside the
 * archive. License files are added only as masked copies made by LicenseInvalidator. The temporary
 * files and masked copies are removed only after Save, because Save reads the added files from
 * those paths.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using DiagnosticLibrary.AssemblyInfo;
using DiagnosticLibrary.LicenseFile;
using DiagnosticLibrary.SystemInfo;
using Ionic.Zip;

namespace DiagnosticLibrary
{
    public class DiagnosticExport
    {
        private const string LogfilesDirectoryName = "Logfiles";
        private const string LicensesDirectoryName = "Licenses";
        private const string SystemEventLogFilename = "EventLog_System.txt";
        private const string ApplicationEventLogFilename = "EventLog_Application.txt";
        private const string SystemInformationFilename = "SystemInformation.txt";
        private const string ActiveModuleFilename = "ActiveModules.txt";

        public List<FileInfo> LogFileList;
        public List<EventLogEntry> SystemEventLogList;
        public List<EventLogEntry> ApplicationEventLogList;
        public List<FileInfo> LicenseList;
        public List<SystemInfoEntry> SystemInfoList;
        public List<AssemblyItem> ActiveModuleList;

        public void Export(string exportFilename)
        {
            // Deleting first makes the ZipFile start empty instead of loading and extending an
            // earlier archive with the same name.
            if (File.Exists(exportFilename))
            {
                File.Delete(exportFilename);
            }

            using (ZipFile zipFile = new ZipFile(exportFilename))
            {
                // Each GetTempFileName call creates an empty file on disk. All four are made up
                // front and deleted after Save, whether or not their list was present.
                string systemInformationFile = Path.GetTempFileName();
                string assemblyInformationFile = Path.GetTempFileName();
                string systemEventLogFile = Path.GetTempFileName();
                string applicationEventLogFile = Path.GetTempFileName();

                if (LogFileList != null)
                {
                    foreach (FileInfo fileInfo in LogFileList)
                    {
                        // A listed file that no longer exists is skipped rather than failing the
                        // export.
                        if (fileInfo.Exists)
                        {
                            // The second argument puts the file under a Logfiles folder in the
                            // archive and keeps its own file name.
                            zipFile.AddFile(fileInfo.FullName, LogfilesDirectoryName);
                        }
                    }
                }

                {
                    if (SystemEventLogList != null)
                    {
                        StreamWriter systemEventLogFileWriter = File.CreateText(systemEventLogFile);
                        foreach (EventLogEntry entry in SystemEventLogList)
                        {
                            // Each entry becomes one line: the time in invariant culture format,
                            // the entry type, then "=>" and the message text.
                            systemEventLogFileWriter.WriteLine(string.Format("{0} {1} => {2}", entry.TimeGenerated.ToString(CultureInfo.InvariantCulture), entry.EntryType, entry.Message));
                        }

                        // Closing flushes the writer, so the temporary file holds every line
                        // before it is added to the archive.
                        systemEventLogFileWriter.Close();
                        var zipEntry = zipFile.AddFile(systemEventLogFile);
                        // Renaming the entry replaces the random temporary name with a fixed name
                        // at the archive root.
                        zipEntry.FileName = SystemEventLogFilename;
                    }
                }

                {
                    if (ApplicationEventLogList != null)
                    {
                        StreamWriter applicationEventLogFileWriter = File.CreateText(applicationEventLogFile);
                        foreach (EventLogEntry entry in ApplicationEventLogList)
                        {
                            applicationEventLogFileWriter.WriteLine(string.Format("{0} {1} => {2}", entry.TimeGenerated.ToString(CultureInfo.InvariantCulture), entry.EntryType, entry.Message));
                        }

                        applicationEventLogFileWriter.Close();
                        var zipEntry = zipFile.AddFile(applicationEventLogFile);
                        zipEntry.FileName = ApplicationEventLogFilename;
                    }
                }

                {
                    if (SystemInfoList != null)
                    {
                        StreamWriter systemInformationFileWriter = File.CreateText(systemInformationFile);
                        foreach (var systemInfoEntry in SystemInfoList)
                        {
                            // Each line reads "Name => Value".
                            systemInformationFileWriter.WriteLine(string.Format("{0} => {1}", systemInfoEntry.Name, systemInfoEntry.Value));
                        }
                        systemInformationFileWriter.Close();
                        var zipEntry = zipFile.AddFile(systemInformationFile);
                        zipEntry.FileName = SystemInformationFilename;
                    }
                }

                {
                    if (ActiveModuleList != null)
                    {
                        StreamWriter assemblyInformationFileWriter = File.CreateText(assemblyInformationFile);
                        foreach (var assemblyItem in ActiveModuleList)
                        {
                            // Each line is "Name, Version, Path"; a null path prints as nothing.
                            assemblyInformationFileWriter.WriteLine(string.Format("{0}, {1}, {2}", assemblyItem.Name, assemblyItem.Version, assemblyItem.Path));
                        }
                        assemblyInformationFileWriter.Close();
                        var zipEntry = zipFile.AddFile(assemblyInformationFile);
                        zipEntry.FileName = ActiveModuleFilename;
                    }
                }

                LicenseInvalidator licenseInvalidator = null;
                // An empty list is treated like null, so no invalidator is created and nothing
                // needs cleaning up later.
                if (LicenseList != null && LicenseList.Count > 0)
                {
                    licenseInvalidator = new LicenseInvalidator(LicenseList);
                    licenseInvalidator.CreateInvalidLicenses();
                    // Each pair maps an original license file (the key) to its masked temporary
                    // copy (the value).
                    foreach (KeyValuePair<FileInfo, FileInfo> licenseEntry in licenseInvalidator.ListOfInvalidatedLicenses)
                    {
                        if (licenseEntry.Value.Exists)
                        {
                            var zipEntry = zipFile.AddFile(licenseEntry.Value.FullName, LicensesDirectoryName);
                            // The entry is renamed after the original license file, so the archive
                            // shows the original name under Licenses instead of the temporary
                            // name.
                            zipEntry.FileName = Path.Combine(LicensesDirectoryName, licenseEntry.Key.Name);
                        }
                    }
                }

                // The temporary files must still exist when Save runs, which is why every deletion
                // below comes after it.
                zipFile.Save();

                File.Delete(systemInformationFile);
                File.Delete(assemblyInformationFile);
                File.Delete(systemEventLogFile);
                File.Delete(applicationEventLogFile);

                if (licenseInvalidator != null)
                {
                    // Deletes the masked temporary copies that CreateInvalidLicenses created.
                    licenseInvalidator.CleanupInvalidatedLicenses();
                }
            }
        }
    }
}
