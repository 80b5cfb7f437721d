/*
 * Makes masked copies of license files for export. CreateInvalidLicenses writes each given license
 * into a new temporary file, with the letters and digits of every SIGN= value replaced by X, and
 * records each original-to-copy pair in ListOfInvalidatedLicenses. The original files are only
 * opened for reading. CleanupInvalidatedLicenses, which Dispose also runs, deletes the copies, so
 * it must come after whatever reads them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DiagnosticLibrary;
using log4net;

namespace DiagnosticLibrary.LicenseFile
{
    public class LicenseInvalidator : IDisposable
    {
        private const string SignSearchString = "SIGN=";

        private const string SignReplaceString = "X";

        private readonly IEnumerable<FileInfo> _listOfValidLicenses;

        /// <summary>
        /// Keys are the original FileInfo objects and values are their temporary copies. FileInfo
        /// compares by reference, so two objects for the same path form separate entries.
        /// </summary>
        private readonly Dictionary<FileInfo, FileInfo> _listOfInvalidatedLicenses = new Dictionary<FileInfo, FileInfo>();

        private static readonly ILog Log = LogManager.GetLogger(typeof (LicenseInvalidator));

        public LicenseInvalidator(IEnumerable<FileInfo> listOfValidLicenses)
        {
            _listOfValidLicenses = listOfValidLicenses;
        }

        public Dictionary<FileInfo, FileInfo> ListOfInvalidatedLicenses
        {
            get { return _listOfInvalidatedLicenses; }
        }

        public void CreateInvalidLicenses()
        {
            foreach (var fileInfo in _listOfValidLicenses)
            {
                // Dictionary.Add throws on a key that is already present, so a second call with
                // the same list fails at the first license.
                _listOfInvalidatedLicenses.Add(fileInfo, GetInvalidatedLicense(fileInfo));
            }
        }

        public void CleanupInvalidatedLicenses()
        {
            foreach (var invalidatedFileInfo in _listOfInvalidatedLicenses.Values)
            {
                try
                {
                    // Each copy is deleted on its own, so one failure is logged and the remaining
                    // copies are still removed.
                    File.Delete(invalidatedFileInfo.FullName);
                }
                catch (Exception e)
                {
                    string errorMessage = e.Message;
                    Log.Error("Failed to clean up temporary invalidated license files.");
                    Log.Error(errorMessage);
                }
            }
        }

        public static string InvalidateLicense(string validLicense)
        {
            string invalidLicense = validLicense;
            foreach (int index in StringTools.IndexOfAll(validLicense, SignSearchString))
            {
                // This skips "SIGN=" plus one more character. For example, SIGN="ab+1" found at
                // index 0 gives actualIndex 6.
                var actualIndex = index + SignSearchString.Length + 1;
                var searchString = validLicense.Substring(actualIndex);
                // The masked value ends at the next double quote. If there is none, IndexOf
                // returns -1 and nothing is replaced.
                var searchEndIndex = searchString.IndexOf("\"");
                for (int i = 0; i < searchEndIndex; i++)
                {
                    // Only letters and digits become X and other characters stay, so "ab+1"
                    // becomes "XX+X".
                    if (char.IsLetterOrDigit(searchString, i))
                    {
                        // Removing one character and inserting one keeps the length the same, so
                        // positions computed on validLicense stay valid in invalidLicense.
                        invalidLicense = invalidLicense.Remove(actualIndex + i, SignReplaceString.Length);
                        invalidLicense = invalidLicense.Insert(actualIndex + i, SignReplaceString);
                    }
                }
            }
            return invalidLicense;
        }

        public static FileInfo GetInvalidatedLicense(FileInfo validLicense)
        {
            // GetTempFileName creates an empty file, which CreateText then overwrites. The caller
            // owns this file and must delete it.
            var invalidatedLicenseFileInfo = new FileInfo(Path.GetTempFileName());
            using (StreamWriter sw = File.CreateText(invalidatedLicenseFileInfo.FullName))
            {
                using (StreamReader sr = new StreamReader(File.OpenRead(validLicense.FullName)))
                {
                    sw.Write(InvalidateLicense(sr.ReadToEnd()));
                    sr.Close();
                }
                sw.Close();
            }
            return invalidatedLicenseFileInfo;
        }

        public void Dispose()
        {
            CleanupInvalidatedLicenses();
        }
    }
}
