/*
 * Builds a typed list of FileManifest entries from the files element of a manifest and works out
 * the base location those files are fetched from. A non-empty ServerPath value under the HKLM
 * registry key takes priority as the base. Otherwise the manifest's base attribute is used, with a
 * trailing separator added by FileUtility.AppendSlashUrlOrUnc. The indexer and Add, Remove, Insert
 * and Contains forward to CollectionBase.List and cast entries back to FileManifest.
 */
using System;
using System.Collections.Generic;

using Cyteza.Updater.Utilities;
using Microsoft.Win32;

namespace Cyteza.Updater
{
    public class FilesCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Same subkey and value name that MgmtAppConfiguration reads for its server path, so one
        /// registry value redirects both the manifest location and the file base.
        /// </summary>
        private static readonly string LocalMachine_SubKey = @"Software\CYTEZA\AutomatedUpdate";
        private static readonly string LocalMachine_Key_TestServerPath = @"ServerPath";

        private string basePath;
        private bool hashComparison;
        private string hashProviderName;

        /// <summary>
        /// Initializes a new instance of the <see cref="FilesCollection"/> class.
        /// </summary>
        /// <param name="files">Instance of file elements of the assembly manifest.</param>
        public FilesCollection(Xsd.Manifest.files files)
        {
            // A null files element, or one with no file entries, leaves the collection empty and
            // Base null.
            if (files != null)
            {
                if (files.file != null && files.file.Length > 0)
                {
                    // The registry override is used exactly as stored, without the
                    // trailing-separator normalisation applied to the manifest's base attribute.
                    this.basePath = TestServerPath;
                    if (this.basePath == null)
                    {
                        this.basePath = FileUtility.AppendSlashUrlOrUnc(files.@base);
                    }
                    for (int i = 0; i < files.file.Length; i++)
                    {
                        // Entries keep the order they have in the manifest, so an index here
                        // matches the position of the file element.
                        List.Add(new FileManifest(files.file[i]));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the test server path.
        /// </summary>
        /// <value>The test server path.</value>
        private string TestServerPath
        {
            get
            {  
                // The key is opened read-only and disposed after each read, so every access of
                // this property reads the registry again.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(LocalMachine_SubKey, false))
                {
                    if (key != null)
                    {
                        // The "as string" cast turns a non-string value, such as a DWORD, into
                        // null, which is treated the same as a missing value.
                        string serverPath = key.GetValue(LocalMachine_Key_TestServerPath) as string;
                        if (serverPath != null && serverPath.Length > 0)
                        {
                            return serverPath;
                        }
                    }

                    return null;
                }
            }
        }
        /// <summary>
        /// Gets the base url or directory.
        /// </summary>
        public string Base
        {
            get { return basePath; }
        }

        /// <summary>
        /// Gets a value that indicates hash comparison is enabled.
        /// </summary>
        public bool IsHashComparisonEnabled
        {
            get { return hashComparison; }
        }

        /// <summary>
        /// Gets a pointer to the hash provider.
        /// </summary>
        public string HashProvider
        {
            get { return hashProviderName; }
        }

        #region public

        public FileManifest this[int index]
        {
            get { return (FileManifest)List[index]; }
            set { List[index] = value; }
        }

        public bool Contains(FileManifest value)
        {
            return (List.Contains(value));
        }

        public void Add(FileManifest value)
        {
            List.Add(value);
        }

        public void Remove(FileManifest value)
        {
            List.Remove(value);
        }

        public void Insert(int index, FileManifest value)
        {
            List.Insert(index, value);
        }

        #endregion

    }

}
