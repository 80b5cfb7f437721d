/*
 * Wraps file and directory operations: project files are read relative to Program.ProjectPath and
 * output is written relative to Program.OutputPath, both as ASCII text by default. Copy, move,
 * delete and upload clearing catch failures and log them as fatal instead of throwing, so callers
 * carry on after a failed step. It also merges several zip archives into one and copies directory
 * trees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Selsatia.Common.IO;

namespace Velvalin
{
    public static class FileIO
    {
        // Constants =========================================================
        public const int BufferSize = 4096;

        // Internal static properties ========================================
        private static readonly Encoding Encoding = Encoding.ASCII;

        /// <summary>
        /// Creates the parent folder of a file path, not the path itself, so it expects a file
        /// path.
        /// </summary>
        public static void CheckDirectory(string path)
        {
            string dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        public static void CopyFile(string source, string target)
        {
            CheckDirectory(target);
            try
            {
                // The true argument overwrites an existing target.
                File.Copy(source, target, true);
            }
            catch (Exception e)
            {
                Logger.LogError(
                    string.Format("File [{1} -> {2}] copy error.{0}{3}", Environment.NewLine, source, target, e.Message),
                    Logger.ErrorType.Fatal, "error.project.save", Logger.ItemType.None, 0);
            }
        }

        public static void MoveFile(string source, string target)
        {
            CheckDirectory(target);
            try
            {
                // Unlike CopyFile there is no overwrite, so an existing target makes the move fail
                // and ends up in the log.
                File.Move(source, target);
            }
            catch (Exception e)
            {
                Logger.LogError(
                    string.Format("File [{1} -> {2}] move error.{0}{3}", Environment.NewLine, source, target, e.Message),
                    Logger.ErrorType.Fatal, "error.project.save", Logger.ItemType.None, 0);
            }
        }

        public static void Delete(string file)
        {
            try
            {
                // File.Delete does not throw for a missing file, so only real failures such as a
                // locked file get logged.
                File.Delete(file);
            }
            catch (Exception e)
            {
                Logger.LogError(
                    string.Format("File [{1}] deletion error.{0}{2}", Environment.NewLine, file, e.Message),
                    Logger.ErrorType.Fatal, "error.project.save", Logger.ItemType.None, 0);
            }
        }

        public static void ClearHSUpload()
        {
            try
            {
                if (Directory.Exists(Program.HSUpload))
                {
                    // Recursive delete removes the upload folder together with all its contents.
                    Directory.Delete(Program.HSUpload, true);
                }
            }
            catch (Exception e)
            {
                Logger.LogError(
                    string.Format("Directory [{1}] deletion error.{0}{2}", Environment.NewLine, Program.HSUpload, e.Message),
                    Logger.ErrorType.Fatal, "error.project.save", Logger.ItemType.None, 0);
            }
        }

        // Read files from a projects working directory.
        public static ICollection<String> ReadFromFile(String file)
        {
            // Plain concatenation, so file names must bring their own leading separator, as the
            // list paths in Converter do.
            String path = Program.ProjectPath + file;
            Logger.LogInfo("READ file: " + path);

            if (!File.Exists(path))
            {
                return new List<string>(); //dangerous, but some files are just optional
            }

            // Read as ASCII, so any byte outside that range comes back as a replacement character.
            return new List<string>(File.ReadAllLines(path, Encoding));
        }

        public static void WriteToFile(ICollection<String> content, String file)
        {
            WriteToFile(content, file, Encoding);
        }

        public static void WriteToFile(ICollection<String> content, String file, Encoding encoding)
        {
            String path = Program.OutputPath + file;
            Logger.LogInfo("WRITE file: " + path);

            CheckDirectory(path);
            // Lines are joined with the platform line break and one more is appended, so an empty
            // collection still writes a single line break.
            File.WriteAllText(path, string.Join(Environment.NewLine, content.ToArray()) + Environment.NewLine, encoding);
        }

        /// <summary>
        /// Copies entries from each source zip into one new zip at maximum compression. When
        /// several sources hold the same entry name, only the first is kept; later ones are skipped
        /// because GetNextEntry moves past their data. Returns all entry names written. Failures
        /// opening a source are not caught here.
        /// </summary>
        public static HashSet<String> MergeArchives(ICollection<String> sources, String target)
        {
            HashSet<String> names = new HashSet<String>();
            byte[] buffer = new byte[BufferSize];
            int numBytes = 0;
            CheckDirectory(Program.OutputPath + target);

            using (ZipOutputStream archive = new ZipOutputStream(File.Create(Program.OutputPath + target)))
            {
                archive.SetLevel(9);

                foreach (String source in sources)
                {
                    Logger.LogInfo("MERGE '" + source + "' to '" + target + "'");
                    using (ZipInputStream inputStream = new ZipInputStream(File.OpenRead(source)))
                    {
                        ZipEntry entry;
                        while ((entry = inputStream.GetNextEntry()) != null)
                        {
                            if (names.Add(entry.Name))
                            {
                                // The new entry keeps the name and time stamp; data is copied
                                // through the buffer until Read reports the end of the current
                                // entry.
                                archive.PutNextEntry(new ZipEntry(entry.Name) { DateTime = entry.DateTime });
                                while ((numBytes = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    archive.Write(buffer, 0, numBytes);
                                }
                            }
                        }
                    }
                }
            }

            return names;
        }

        /// <summary>
        /// Returns null when FileUtils.TryOpen gives no stream; otherwise the caller owns the
        /// writer, and disposing it closes the stream, which is opened for exclusive write.
        /// </summary>
        public static StreamWriter TryCreate(string file, int maximumAttempts, int attemptWaitMilliseconds)
        {
            StreamWriter writer = null;
            FileStream stream = FileUtils.TryOpen(file, FileMode.Create, FileAccess.Write, FileShare.None, maximumAttempts, attemptWaitMilliseconds);
            if (stream != null)
            {
                writer = new StreamWriter(stream);
            }
            return writer;
        }

        /// <summary>
        /// Throws when the source is missing, but per-file copy failures are only logged and the
        /// loop goes on. Files are copied without overwrite, so an existing target file is logged
        /// as an error. Subdirectories are listed before the destination is created, so a
        /// destination inside the source is not copied into itself.
        /// </summary>
        public static void CopyDirectory(string sourceDir, string destinationDir, bool recursive)
        {
            // Get information about the source directory
            var dir = new DirectoryInfo(sourceDir);

            // Check if the source directory exists
            if (!dir.Exists)
                throw new DirectoryNotFoundException(
                    string.Format("Source directory not found: {0}", dir.FullName));

            // Cache directories before we start copying
            DirectoryInfo[] dirs = dir.GetDirectories();

            // Create the destination directory
            Directory.CreateDirectory(destinationDir);

            // Get the files in the source directory and copy to the destination directory
            foreach (FileInfo file in dir.GetFiles())
            {
                string targetFilePath = Path.Combine(destinationDir, file.Name);
                try
                {
                    file.CopyTo(targetFilePath);
                }
                catch (Exception e)
                {
                    Logger.LogError("FileIO.CopyDirectory to :\n" + targetFilePath + e.ToString()
                                    , Logger.ErrorType.Fatal, "public", Logger.ItemType.None, file.FullName);
                }
            }

            // If recursive and copying subdirectories, recursively call this method
            if (recursive)
            {
                foreach (DirectoryInfo subDir in dirs)
                {
                    string newDestinationDir = Path.Combine(destinationDir, subDir.Name);
                    // Each level passes true, so the whole tree below the source is copied.
                    CopyDirectory(subDir.FullName, newDestinationDir, true);
                }
            }
        }
    }
}
