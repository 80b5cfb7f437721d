/*
 * File-system helpers. TryOpen retries File.Open while the failure is a sharing or lock violation,
 * sleeping between tries. Copy and CopyAll mirror a directory tree into a target and overwrite
 * files that have the same name.
 */
using System;
using System.IO;
using System.Threading;

namespace Selsatia.Common.IO
{
    public static class FileUtils
    {
        public const int ERROR_SHARING_VIOLATION = 32;
        public const int ERROR_LOCK_VIOLATION = 33;

        /// <summary>
        /// Tries to open a file a number of times with a specified wait time between each attempt. Much like the <c>File.Open(...)</c> function,
        /// but applying a wait time to attempt to resolve blocked file access.
        /// </summary>
        public static FileStream TryOpen(
            string file,
            FileMode fileMode,
            FileAccess fileAccess,
            FileShare fileShare,
            int maximumAttempts,
            int attemptWaitMilliseconds)
        {
            var attempts = 0;
            FileStream result = null;

            while (true)
            {
                try
                {
                    result = File.Open(file, fileMode, fileAccess, fileShare);
                }
                catch (IOException ex)
                {
                    // Keeps the low 16 bits of the exception's HRESULT, where the Win32 error code
                    // sits. Only the sharing and lock violation codes are retried; any other
                    // IOException propagates unchanged.
                    int errorCode = System.Runtime.InteropServices.Marshal.GetHRForException(ex) & ((1 << 16) - 1);

                    if (errorCode == ERROR_SHARING_VIOLATION || errorCode == ERROR_LOCK_VIOLATION)
                    {
                        attempts++;
                        // With maximumAttempts = 3 there are up to four File.Open calls and three
                        // sleeps. After the fourth failure the method returns null instead of
                        // throwing.
                        if (attempts > maximumAttempts)
                        {
                            result = null;
                            break;
                        }
                        Thread.Sleep(attemptWaitMilliseconds);
                    }
                    else
                    {
                        throw;
                    }

                    continue;
                }

                // Reached only after File.Open succeeds.
                break;
            }

            return result;
        }

        public static void Copy(string sourceDirectory, string targetDirectory)
        {
            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);

            CopyAll(diSource, diTarget);
        }

        public static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            // Creates the target and any missing parents, and does nothing if the target already
            // exists.
            Directory.CreateDirectory(target.FullName);

            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
            }

            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // The subfolder is created before recursing, so even empty source subdirectories
                // appear in the target.
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }
    }
}
