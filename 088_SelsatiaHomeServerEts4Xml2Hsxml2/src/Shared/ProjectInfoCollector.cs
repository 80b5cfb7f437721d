/*
 * Lists the projects inside an ETS project container and writes them to an XML result document,
 * one projectInfo element per project, each with its own nested returnCode. Both public entry
 * points run the same sequence: check that the result file can be written, build the result
 * document, confirm the project file exists, then create a temp folder, extract the container into
 * it, add a projectList node and parse. The temp folder is removed in a finally block.
 * Error.LastEncounteredError is shared state: parsing steps set it, it is copied into the
 * top-level result/returnCode node, and it is returned. Password-protected projects appear as
 * P-*.zip files; a plain listing reads only their archive comment, while the password entry point
 * extracts and parses one such archive fully.
 */
using System;
using System.IO;
using System.Xml;
using Ionic.Zip;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    /// <summary>
    /// Builds on ExtractorBase, which supplies ResultDoc, TempFolder, Logger, the result-file
    /// helpers and the container extraction.
    /// </summary>
    public class ProjectInfoCollector : ExtractorBase
    {
        internal ProjectInfoCollector(string projectPath, string resultFile, bool extendedLog = false) : base(projectPath, resultFile, extendedLog)
        {
        }

        /// <summary>
        /// If ValidateResultFileCanBeWritten fails, nothing is written and the current
        /// LastEncounteredError is returned as is.
        /// </summary>
        public ErrorCode CollectProjectListAndWriteResultFile()
        {
            if (ValidateResultFileCanBeWritten())
            {
                // ResultDoc must be assigned here, because AddProjectListNodeToResultFile,
                // AppendProjectInfoToResults and the error write below all work on it.
                ResultDoc = PrepareResultFile();
                if (ProjectFileExists() == ErrorCode.Ok)
                {
                    CreateTempFolder();
                    try
                    {
                        ExtractProjectContainer();
                        AddProjectListNodeToResultFile();
                        ParseProjects();
                    }
                    finally
                    {
                        // The temp folder is removed even if extraction or parsing throws; such an
                        // exception still propagates, so SaveResultFile is then skipped.
                        RemoveTempFolder();
                    }
                }
                else
                {
                    Logger.WriteLog("The specified project file does not exist.");
                    Error.LastEncounteredError = ErrorCode.ProjectFileDoesNotExist;
                }

                // Each unprotected project overwrites LastEncounteredError with its own code,
                // including Ok, so a later success clears an earlier failure. Protected zip
                // entries never change it.
                if (Error.LastEncounteredError != ErrorCode.Ok)
                {
                    // Relies on PrepareResultFile having created result/returnCode with an
                    // errorCode attribute, which WriteErrorCodeToNode overwrites.
                    XmlNode returnCodeNode = ResultDoc.SelectSingleNode("result/returnCode");
                    WriteErrorCodeToNode(returnCodeNode, Error.LastEncounteredError);
                }
                SaveResultFile();
                Logger.WriteLog("Operation finished.");
            }

            return Error.LastEncounteredError;
        }

        /// <summary>
        /// Sets the numeric errorCode from ErrorCodeConverter and adds the matching errorText on an
        /// existing returnCode node.
        /// </summary>
        private void WriteErrorCodeToNode(XmlNode returnCodeNode, ErrorCode errorCode)
        {
            XmlAttribute errorTextAttribute = ResultDoc.CreateAttribute("errorText");
            errorTextAttribute.Value = GetTextForErrorCode(errorCode);
            returnCodeNode.Attributes.Append(errorTextAttribute);
            returnCodeNode.Attributes["errorCode"].Value = ErrorCodeConverter.GetNumberForErrorCode(errorCode).ToString();
        }

        /// <summary>
        /// Runs the same sequence as CollectProjectListAndWriteResultFile, but extracts and parses
        /// only the protected archive named by projectId. Here "Operation finished." is logged even
        /// when the result file cannot be written.
        /// </summary>
        public ErrorCode GetProjectInfoFromProtectedProject(string projectId, string password)
        {
            Logger.WriteLog("Getting project info for password protected project.");
            if (ValidateResultFileCanBeWritten())
            {
                ResultDoc = PrepareResultFile();
                if (ProjectFileExists() == ErrorCode.Ok)
                {
                    CreateTempFolder();
                    try
                    {
                        ExtractProjectContainer();
                        AddProjectListNodeToResultFile();
                        ParsePasswordProtectedProject(projectId, password);
                    }
                    finally
                    {
                        RemoveTempFolder();
                    }
                }
                else
                {
                    Logger.WriteLog("The specified project file does not exist.");
                    Error.LastEncounteredError = ErrorCode.ProjectFileDoesNotExist;
                }

                if (Error.LastEncounteredError != ErrorCode.Ok)
                {
                    XmlNode returnCodeNode = ResultDoc.SelectSingleNode("result/returnCode");
                    WriteErrorCodeToNode(returnCodeNode, Error.LastEncounteredError);
                }

                SaveResultFile();
            }

            Logger.WriteLog("Operation finished.");
            return Error.LastEncounteredError;
        }

        /// <summary>
        /// Every outcome appends exactly one projectInfo entry: parsed data on success, otherwise
        /// an empty ProjectInfo carrying the error code.
        /// </summary>
        private void ParsePasswordProtectedProject(string projectId, string password)
        {
            var projectInfo = new ProjectInfo();
            var errorCode = ErrorCode.Unexpected;
            try
            {
                // After container extraction a protected project sits as <id>.zip in TempFolder,
                // while an unprotected one is a folder <id> holding project.xml.
                string pwProtectedProjectFile = Path.Combine(TempFolder, projectId + ".zip");
                if (!File.Exists(pwProtectedProjectFile))
                {
                    string pwUnprotectedProjectFile = Path.Combine(Path.Combine(TempFolder, projectId), "project.xml");
                    if (File.Exists(pwUnprotectedProjectFile))
                    {
                        // A missing zip but an existing project folder means the caller asked for
                        // a password on an unprotected project. That case is reported with its own
                        // code rather than as not found.
                        throw new ProjectNotPasswordProtectedException();
                    }
                    throw new FileNotFoundException();
                }

                using (ZipFile pwProjectZipLib = new ZipFile(pwProtectedProjectFile))
                {
                    // With DotNetZip, a wrong password surfaces as BadPasswordException during
                    // ExtractAll, which the handler below catches.
                    pwProjectZipLib.Password = password;
                    var projectExtractionTarget = Path.Combine(TempFolder, projectId);
                    // Every entry is checked before ExtractAll, so no file is written if any entry
                    // escapes. The resulting InvalidDataException ends in the general catch and is
                    // reported as Unexpected.
                    EnsureEntriesStayInFolder(pwProjectZipLib, projectExtractionTarget);
                    pwProjectZipLib.ExtractAll(projectExtractionTarget, ExtractExistingFileAction.OverwriteSilently);
                    CollectInformationFromProjectAndWriteToResults(projectExtractionTarget, true);
                }

            }
            catch (ProjectNotPasswordProtectedException)
            {
                Logger.WriteLog("The project is not password protected.");
                errorCode = ErrorCode.ProjectIsNotPasswordProtected;
                Error.LastEncounteredError = errorCode;
                AppendProjectInfoToResults(projectInfo, errorCode);
            }
            catch (FileNotFoundException)
            {
                Logger.WriteLog("Project with specified ID does not exist.");
                errorCode = ErrorCode.ProjectWithSpecifiedIdNotExist;
                Error.LastEncounteredError = errorCode;
                AppendProjectInfoToResults(projectInfo, errorCode);
            }
            catch (BadPasswordException)
            {
                // Retries the extraction with the password in ETS6 encoding through
                // PasswordHandler. On Ok, the project is read from TempFolder/projectId, the same
                // target as the first attempt.
                errorCode = PasswordHandler.ExtractZipWithETS6EncodedPassword(password, projectId, TempFolder);
                Error.LastEncounteredError = errorCode;
                if (errorCode == ErrorCode.Ok)
                {
                    // This call sets LastEncounteredError again from the parse result.
                    CollectInformationFromProjectAndWriteToResults(Path.Combine(TempFolder, projectId), true);
                }
                else
                {
                    AppendProjectInfoToResults(projectInfo, errorCode);
                }
            }
            catch (Exception)
            {
                // errorCode is still Unexpected here, because only the specific handlers above
                // reassign it.
                Error.LastEncounteredError = errorCode;
                AppendProjectInfoToResults(projectInfo, errorCode);
            }
        }

        /// <summary>
        /// Resolves each entry against the normalised target folder and rejects any that end up
        /// outside it. Example: with root C:\tmp\P-1\, the entry ../x.xml resolves to C:\tmp\x.xml
        /// and throws. The trailing separator stops a sibling such as C:\tmp\P-10 from passing the
        /// prefix test.
        /// </summary>
        private static void EnsureEntriesStayInFolder(ZipFile zipFile, string targetFolder)
        {
            string root = Path.GetFullPath(targetFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            foreach (ZipEntry entry in zipFile)
            {
                string destination = Path.GetFullPath(Path.Combine(root, entry.FileName));
                if (!destination.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidDataException("Archive entry lies outside the extraction folder: " + entry.FileName);
                }
            }
        }

        /// <summary>
        /// Must run before any AppendProjectInfoToResults call, which looks up the first
        /// projectList element by tag name.
        /// </summary>
        private void AddProjectListNodeToResultFile()
        {
            XmlNode resultNode = ResultDoc.GetElementsByTagName("result")[0];
            XmlNode projectListNode = ResultDoc.CreateNode(XmlNodeType.Element, "projectList", "");
            resultNode.AppendChild(projectListNode);
        }

        /// <summary>
        /// Both checks ignore case. Unprotected project folders are listed first, followed by
        /// protected archives.
        /// </summary>
        private void ParseProjects()
        {
            var allFolders = Directory.GetDirectories(TempFolder);
            foreach (var folder in allFolders)
            {
                var folderName = Path.GetFileName(folder);
                if (folderName != null && folderName.ToUpper().StartsWith("P-")) //Project folders start with P-
                {
                    CollectInformationFromProjectAndWriteToResults(folder);
                }
            }

            // Protected archives stay unextracted in this path because no password is available.
            var unextractedPwProtectedProjects = Directory.GetFiles(TempFolder);
            foreach (var file in unextractedPwProtectedProjects)
            {
                var fileName = Path.GetFileName(file);
                if (fileName != null && fileName.ToUpper().StartsWith("P-") && fileName.ToUpperInvariant().EndsWith(".ZIP"))
                {
                    CollectInformationFromProtectedProjectAndWriteToResults(file);
                }
            }
        }

        /// <summary>
        /// Opens the archive without a password and reads only its comment as the project name;
        /// GaStructure keeps its default. Any failure other than FileNotFoundException leaves the
        /// code as Unexpected but still appends whatever fields were set. LastEncounteredError is
        /// not touched here.
        /// </summary>
        private void CollectInformationFromProtectedProjectAndWriteToResults(string protectedProjectFile)
        {
            var projectInfo = new ProjectInfo();
            var errorCode = ErrorCode.Unexpected;
            try
            {
                using (ZipFile pwZipLib = new ZipFile(protectedProjectFile))
                {
                    projectInfo.Name = pwZipLib.Comment;
                    projectInfo.PasswordProtected = true;
                    projectInfo.Id = Path.GetFileNameWithoutExtension(protectedProjectFile);
                    errorCode = ErrorCode.Ok;
                }
            }
            catch (FileNotFoundException)
            {
                errorCode = ErrorCode.ProjectFileDoesNotExist;
            }
            catch (Exception)
            {
            }

            AppendProjectInfoToResults(projectInfo, errorCode);
        }

        /// <summary>
        /// Any exception from CollectProjectInfo, such as malformed XML or a missing attribute,
        /// becomes Unexpected with an empty ProjectInfo.
        /// </summary>
        private void CollectInformationFromProjectAndWriteToResults(string xmlProjectFilesFolder, bool pwProtected = false)
        {
            ErrorCode errorCode;
            ProjectInfo projectInfo;
            try
            {
                errorCode = CollectProjectInfo(xmlProjectFilesFolder, out projectInfo, pwProtected);
            }
            catch (Exception)
            {
                projectInfo = new ProjectInfo();
                errorCode = ErrorCode.Unexpected;
            }
            Error.LastEncounteredError = errorCode;
            AppendProjectInfoToResults(projectInfo, errorCode);
        }

        /// <summary>
        /// Builds a projectInfo element with id, name, ga-structure and passwordProtected
        /// attributes, plus a nested returnCode element.
        /// </summary>
        private void AppendProjectInfoToResults(ProjectInfo projectInfo, ErrorCode returnCode)
        {
            //Append project node
            XmlNode projectInfoNode = ResultDoc.CreateNode(XmlNodeType.Element, "projectInfo", "");
            XmlAttribute idAttribute = ResultDoc.CreateAttribute("id");
            idAttribute.Value = projectInfo.Id;
            XmlAttribute nameAttribute = ResultDoc.CreateAttribute("name");
            nameAttribute.Value = projectInfo.Name;
            XmlAttribute gaStructureAttribute = ResultDoc.CreateAttribute("ga-structure");
            gaStructureAttribute.Value = ConvertValue.GaStructureToString(projectInfo.GaStructure);
            XmlAttribute pwProtectedAttribute = ResultDoc.CreateAttribute("passwordProtected");
            pwProtectedAttribute.Value = XmlConvert.ToString(projectInfo.PasswordProtected);

            projectInfoNode.Attributes.Append(idAttribute);
            projectInfoNode.Attributes.Append(nameAttribute);
            projectInfoNode.Attributes.Append(gaStructureAttribute);
            projectInfoNode.Attributes.Append(pwProtectedAttribute);
            // Appended under the first projectList element, so AddProjectListNodeToResultFile must
            // have run first.
            ResultDoc.GetElementsByTagName("projectList")[0].AppendChild(projectInfoNode);

            //Append return code node
            XmlNode returnCodeNode = ResultDoc.CreateNode(XmlNodeType.Element, "returnCode", "");
            XmlAttribute errorCodeAttribute = ResultDoc.CreateAttribute("errorCode");
            XmlAttribute errorTextAttribute = ResultDoc.CreateAttribute("errorText");
            errorCodeAttribute.Value = ErrorCodeConverter.GetNumberForErrorCode(returnCode).ToString();
            errorTextAttribute.Value = GetTextForErrorCode(returnCode);

            returnCodeNode.Attributes.Append(errorCodeAttribute);
            // errorText is left out whenever the numeric code renders as "0".
            if (errorCodeAttribute.Value != "0") //No error text if no error
            {
                returnCodeNode.Attributes.Append(errorTextAttribute);
            }
            projectInfoNode.AppendChild(returnCodeNode);
        }

        /// <summary>
        /// Requires exactly one Project element in project.xml. The Id comes from that element,
        /// while Name and GroupAddressStyle come from its first child node. A missing attribute
        /// throws NullReferenceException, which CollectInformationFromProjectAndWriteToResults
        /// turns into Unexpected.
        /// </summary>
        internal static ErrorCode CollectProjectInfo(string xmlProjectFilesFolder, out ProjectInfo projectInfo, bool pwProtected = false)
        {
            projectInfo = new ProjectInfo();
            string projectXmlPathName = Path.Combine(xmlProjectFilesFolder, "project.xml");
            if (!File.Exists(projectXmlPathName))
            {
                return ErrorCode.ProjectFolderContainsNoProjectFile;
            }

            XmlDocument projectXmlDoc = new XmlDocument();
            projectXmlDoc.Load(projectXmlPathName);

            //Collect info from file
            var projectNodes = projectXmlDoc.GetElementsByTagName("Project");
            if (projectNodes.Count != 1)
            {
                return ErrorCode.NotExactlyOneProjectNodeInXml;
            }

            XmlNode projectNode = projectNodes[0];
            projectInfo.Id = projectNode.Attributes["Id"].Value;
            XmlNode projectInfoNode = projectNode.ChildNodes[0]; //contains name and additional infos

            projectInfo.Name = projectInfoNode.Attributes["Name"].Value;

            // The match ignores case: "ThreeLevel" becomes THREELEVEL and maps to
            // ThreeLevelStructure. Any other value maps to UnknownStructure.
            switch (projectInfoNode.Attributes["GroupAddressStyle"].Value.ToUpper())
            {
                case "TWOLEVEL":
                    projectInfo.GaStructure = GroupAddressStructure.TwoLevelStructure;
                    break;
                case "THREELEVEL":
                    projectInfo.GaStructure = GroupAddressStructure.ThreeLevelStructure;
                    break;
                case "FREE":
                    projectInfo.GaStructure = GroupAddressStructure.FreeStructure;
                    break;
                default:
                    projectInfo.GaStructure = GroupAddressStructure.UnknownStructure;
                    break;
            }

            // The protection flag comes from the caller, not from the XML.
            projectInfo.PasswordProtected = pwProtected;

            return ErrorCode.Ok;
        }
    }

    /// <summary>
    /// Thrown inside ParsePasswordProtectedProject so that its own catch can report
    /// ProjectIsNotPasswordProtected.
    /// </summary>
    class ProjectNotPasswordProtectedException : Exception
    {
        public ProjectNotPasswordProtectedException()
        {
        }
    }
}
