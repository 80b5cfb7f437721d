/*
 * Builds a zip by staging content in a fresh folder under the temp path, and separately extracts
 * archives into a folder. The constructor creates the staging folder, AddFile and AddDirectory
 * copy content into it, and CreateZipFile compresses the staged tree into the target file and then
 * deletes the folder. Calls must come in that order, because the staging folder exists only
 * between construction and CreateZipFile. ExtractZip is static and independent: it writes each
 * file entry under the output folder and skips entries whose resolved path falls outside it.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Path = System.IO.Path;
using File = System.IO.File;
using Selsatia.Common.IO;

namespace Selsatia.Common.IO
{
    public class Zip
    {
        private string _zipFilename = "";
        private string _password;
        private string _tmpFolder = "";

        public Zip(string zipFilename, string password)
        {
            _password = password;
            _zipFilename = zipFilename;

            // GetRandomFileName supplies a random name, so each instance stages into its own
            // folder.
            _tmpFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            Directory.CreateDirectory(_tmpFolder);
        }

        public void AddFile(string file)
        {
            if (File.Exists(file))
            {
                // Files land flat in the staging root under their own names. A later file with the
                // same name overwrites the earlier one, and a path that does not exist is skipped
                // silently.
                File.Copy(file, Path.Combine(_tmpFolder, Path.GetFileName(file)), true);
            }
        }

        public void AddDirectory(string directory)
        {
            if (Directory.Exists(directory))
            {
                // Copies the directory's contents, not the directory itself, into the staging
                // root. The contents merge with what is already staged and overwrite files of the
                // same name.
                FileUtils.Copy(directory, _tmpFolder);
            }
        }

        /// <summary>
        /// Recursively compresses a folder structure
        /// </summary>
        public void CreateZipFile(bool usePath = false)
        {
            // File.Create overwrites any existing archive at that path. Level 3 is on the 0-9
            // scale and trades some compression for speed.
            using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(_zipFilename)))
            {
                zipStream.SetLevel(3);
                // CompressFolder reads this same property to decide whether each entry is
                // AES-encrypted.
                zipStream.Password = _password;
                CompressFolder(_tmpFolder, zipStream, usePath);

                // IsStreamOwner makes Close also close the FileStream opened by File.Create.
                zipStream.IsStreamOwner = true;
                zipStream.Close();
            }
            try
            {
                // Failures while deleting the staging folder are swallowed, so a locked file can
                // leave the folder behind without any error.
                Directory.Delete(_tmpFolder, true);
            }
            catch (Exception)
            {
                // ignore
            }
        }

        /// <summary>
        /// Walks the staging tree recursively. With usePath false, every entry sits at the archive
        /// root under its file name alone. With usePath true, addPath carries the relative folder
        /// path, so a file in folder sub becomes sub/x.txt.
        /// </summary>
        private void CompressFolder(string path, ZipOutputStream zipStream, bool usePath = false, string addPath = "")
        {
            foreach (string filename in Directory.GetFiles(path))
            {
                FileInfo fi = new System.IO.FileInfo(filename);
                string entryName = fi.Name;
                // CleanName converts backslashes to forward slashes and strips drive letters and
                // leading separators, as zip entry names require.
                entryName = ZipEntry.CleanName(entryName);
                if (usePath)
                {
                    entryName = ZipEntry.CleanName(Path.Combine(addPath, entryName));
                }
                ZipEntry addedEntry = new ZipEntry(entryName);
                addedEntry.DateTime = fi.LastWriteTime;
                // When a password is set, each entry is written with 256-bit AES.
                if (zipStream.Password != null)
                {
                    addedEntry.AESKeySize = 256;
                }

                addedEntry.Size = fi.Length;
                zipStream.PutNextEntry(addedEntry);

                byte[] buffer = new byte[4096];
                using (FileStream streamReader = File.OpenRead(filename))
                {
                    StreamUtils.Copy(streamReader, zipStream, buffer);
                }
                zipStream.CloseEntry();
            }
            foreach (string directory in Directory.GetDirectories(path))
            {
                string nextDir = addPath;
                if (usePath)
                {
                    // The subfolder name is added to addPath only when paths are kept; otherwise
                    // addPath stays empty all the way down.
                    nextDir = Path.Combine(nextDir, Path.GetFileName(directory));
                }
                CompressFolder(directory, zipStream, usePath, nextDir);
            }
        }

        public static void ExtractZip(string archiveFilename, string password, string outFolder)
        {
            // zf is declared before the try, so the finally block can close it, together with the
            // file stream it owns, on any exit.
            ZipFile zf = null;
            try
            {
                FileStream fs = File.OpenRead(archiveFilename);
                zf = new ZipFile(fs);
                // A null or empty password is not applied to the archive.
                if (!String.IsNullOrEmpty(password))
                {
                    zf.Password = password;
                }
                // rootPath is the full output folder with a trailing separator, so the prefix test
                // below cannot accept a sibling folder such as "out2" when the output folder is
                // "out".
                string rootPath = Path.GetFullPath(Path.Combine(outFolder, "."));
                if (!rootPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    rootPath += Path.DirectorySeparatorChar;
                }
                // AES encrypted entries are handled automatically
                foreach (ZipEntry zipEntry in zf)
                {
                    // Directory entries are skipped, because folders are created from each file's
                    // own path below.
                    if (!zipEntry.IsFile)
                    {
                        continue;
                    }
                    String entryFileName = zipEntry.Name;

                    String fullZipToPath = Path.GetFullPath(Path.Combine(outFolder, entryFileName));
                    // Entry names that climb out with ".." or are rooted resolve outside rootPath
                    // and are skipped without an error.
                    if (!fullZipToPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    byte[] buffer = new byte[4096];     // 4K is optimum
                    Stream zipStream = zf.GetInputStream(zipEntry);
                    // Creates any missing parent folders for the entry before its file is written.
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (directoryName.Length > 0)
                        Directory.CreateDirectory(directoryName);

                    // Unzip file in buffered chunks. This is just as fast as unpacking
                    // to a buffer the full size of the file, but does not waste memory.
                    // The "using" will close the stream even if an exception occurs.
                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                }
            }
            finally
            {
                if (zf != null)
                {
                    zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    zf.Close(); // Ensure we release resources
                }
            }
        }
    }

}
