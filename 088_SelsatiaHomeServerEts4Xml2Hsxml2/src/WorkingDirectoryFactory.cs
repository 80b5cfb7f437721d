/*
 * Unpacks a project archive into a fresh temporary folder and, when a password is given, also
 * unpacks the protected inner archive named after the project id into a subfolder of the same
 * name. The folder is returned as a WorkingFolder whose Dispose deletes it, and it is deleted at
 * once if extraction throws. Password problems do not throw but set the shared Error code; a
 * rejected password is retried once with a key derived from it by PasswordHandler.
 */
using System;
using System.IO;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;
using Ionic.Zip;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2
{
    public class WorkingDirectoryFactory : IWorkingDirectoryFactory
    {
        public IWorkingfolder Create(string projectPath, string projectId)
        {
            // A null password skips the inner archive, so only the outer container is unpacked.
            return CreateAndTryExtractPasswordProtectedProject(projectPath, projectId, null);
        }

        public IWorkingfolder CreateAndTryExtractPasswordProtectedProject(string projectPath, string projectId, string password)
        {
            var workingTempFolder = CreateTempFolder();
            // Wrapped before extracting so the catch below can delete a half-filled folder.
            var workingFolder = new WorkingFolder(workingTempFolder);

            try
            {
                ExtractProjectContainer(projectPath, workingTempFolder);

                ExtractPasswordProtectedProject(password, projectId, workingTempFolder);
            }
            catch (Exception)
            {
                // Disposal deletes the folder and never throws, so the original exception is
                // rethrown unchanged.
                workingFolder.Dispose();
                throw;
            }

            return workingFolder;
        }

        private void ExtractPasswordProtectedProject(string password, string projectId, string workingFolder)
        {
            // Null or empty means no inner archive; for project id P the archive is <working
            // folder>/P.zip and its contents go to <working folder>/P.
            if (!string.IsNullOrEmpty(password))
            {
                try
                {
                    using (var passwordProtectedProjectFile = new ZipFile(Path.Combine(workingFolder, projectId + ".zip")))
                    {
                        passwordProtectedProjectFile.Password = password;
                        ExtractAllInsideFolder(passwordProtectedProjectFile, Path.Combine(workingFolder, projectId));
                    }
                }
                catch (FileNotFoundException)
                {
                    Logger.WriteLog("The specified project does not exist.");
                    // Reported through the shared error code rather than thrown, so the factory
                    // sees it in its NoError check.
                    Error.LastEncounteredError = ErrorCode.ProjectWithSpecifiedIdNotExist;
                }
                catch (BadPasswordException)
                {
                    // The retry's result, Ok or PasswordIncorrect, replaces the shared error code.
                    Error.LastEncounteredError = PasswordHandler.ExtractZipWithETS6EncodedPassword(password, projectId, workingFolder);
                }
            }
        }

        /// <summary>
        /// Any failure to open or unpack the container propagates, which makes the caller delete
        /// the temporary folder.
        /// </summary>
        private void ExtractProjectContainer(string projectPath, string targetFolder)
        {
            try
            {
                using (var projectFile = new ZipFile(projectPath))
                {
                    ExtractAllInsideFolder(projectFile, targetFolder);
                }
                Logger.WriteLog("Project successfully extracted");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same check as in ExtractorBase: every entry must resolve inside the target folder before
        /// anything is extracted, else IOException is thrown.
        /// </summary>
        private static void ExtractAllInsideFolder(ZipFile zipFile, string targetFolder)
        {
            var basePath = Path.GetFullPath(targetFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (var entry in zipFile.Entries)
            {
                var destination = Path.GetFullPath(Path.Combine(basePath, entry.FileName));
                if (!destination.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    throw new IOException("Archive entry is outside of the target folder: " + entry.FileName);
            }
            zipFile.ExtractAll(targetFolder, ExtractExistingFileAction.OverwriteSilently);
        }

        /// <summary>
        /// Creates a new GUID subfolder under SelsatiaHomeServer in the system temp folder, so
        /// every call gets a separate folder.
        /// </summary>
        private string CreateTempFolder()
        {
            var tmpPath = Path.Combine(Path.Combine(Path.GetTempPath(), "SelsatiaHomeServer"), Guid.NewGuid().ToString());
            if (!Directory.Exists(tmpPath))
            {
                Directory.CreateDirectory(tmpPath);
            }
            return tmpPath;
        }
    }

    internal class WorkingFolder : IWorkingfolder
    {
        public WorkingFolder(string workingTempFolder)
        {
            Path = workingTempFolder;
        }

        /// <summary>
        /// Deletes the folder recursively, retrying once after a finalizer wait and a garbage
        /// collection to release lingering file handles; both failures are only logged.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (Directory.Exists(Path))
                    Directory.Delete(Path, true);
            }
            catch (Exception)
            {
                Logger.WriteLog("Temp folder could not be deleted on first try.");
                try
                {
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    if (Directory.Exists(Path))
                        Directory.Delete(Path, true);
                }
                catch (Exception)
                {
                    Logger.WriteLog("Temp folder could not be deleted on second try.");
                }
            }
        }

        public string Path { get; set; }
    }

    internal static class PasswordHandler
    {
        /// <summary>
        /// Turns the password into a zip password with PBKDF2: its UTF-16 bytes, a fixed ASCII
        /// salt, 65536 iterations of SHA-256 and 32 output bytes, which Base64 encodes to a
        /// 44-character string. That string is used to open the same inner archive; a second
        /// BadPasswordException gives PasswordIncorrect, and other exceptions reach the caller.
        /// </summary>
        internal static ErrorCode ExtractZipWithETS6EncodedPassword(string password, string projectId, string workingFolder)
        {
            var error = ErrorCode.Ok;

            // Decode ETS6 Password
            password = Convert.ToBase64String(
                new System.Security.Cryptography.Rfc2898DeriveBytes(
                        System.Text.Encoding.Unicode.GetBytes(password),
                        System.Text.Encoding.ASCII.GetBytes("21.project.ets.cyteza.org"),
                        65536,
                        System.Security.Cryptography.HashAlgorithmName.SHA256
                    ).GetBytes(32));

            try
            {
                using (var passwordProtectedProjectFile = new ZipFile(Path.Combine(workingFolder, projectId + ".zip")))
                {
                    passwordProtectedProjectFile.Password = password;
                    ExtractAllInsideFolder(passwordProtectedProjectFile, Path.Combine(workingFolder, projectId));
                }
            }
            catch (BadPasswordException)
            {
                Logger.WriteLog("The specified password is incorrect.");
                error = ErrorCode.PasswordIncorrect;
            }
            return error;
        }

        /// <summary>
        /// Same containment check as in WorkingDirectoryFactory.
        /// </summary>
        private static void ExtractAllInsideFolder(ZipFile zipFile, string targetFolder)
        {
            var basePath = Path.GetFullPath(targetFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (var entry in zipFile.Entries)
            {
                var destination = Path.GetFullPath(Path.Combine(basePath, entry.FileName));
                if (!destination.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                    throw new IOException("Archive entry is outside of the target folder: " + entry.FileName);
            }
            zipFile.ExtractAll(targetFolder, ExtractExistingFileAction.OverwriteSilently);
        }
    }
}
