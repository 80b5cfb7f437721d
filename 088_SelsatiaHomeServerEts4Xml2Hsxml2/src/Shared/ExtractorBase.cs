/*
 * Gives extractor classes shared file handling for one conversion run: checking that the project
 * archive exists and that the result file can be written, making a unique temporary folder,
 * unpacking the archive into it, and deleting it again. It also builds the XML documents a run
 * produces, each with a declaration and an xsi-annotated root, and turns error codes into
 * messages. TempFolder must be set, for example by CreateTempFolder, before
 * ExtractProjectContainer, and ResultDoc must be set, for example by PrepareFileWithRootElement,
 * before SaveResultFile.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Ionic.Zip;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared
{
    /// <summary>
    /// Serves as a base class for the SelsatiaCytezaProjekt2XmlExtractor class.
    /// </summary>
    public class ExtractorBase
    {
        private readonly string _projectPath;
        private string _tempFolder;
        private readonly string _resultFile;
        private XmlDocument _resultDoc;
        /// <summary>
        /// Cached after the first GetNamespaceFromDocument call.
        /// </summary>
        private string _cytezaNamespace;
        private readonly bool _extendedLog;

        internal XmlDocument ResultDoc
        {
            get => _resultDoc;
            set => _resultDoc = value;
        }

        internal string ProjectPath => _projectPath;

        internal string ResultFile => _resultFile;

        protected void SaveResultFile()
        {
            ResultDoc.Save(_resultFile);
        }

        internal string TempFolder
        {
            get => _tempFolder;
            set => _tempFolder = value;
        }

        /// <summary>
        /// Writes the extended-log flag into the static Logger, so it switches logging for the
        /// whole process, not only for this instance.
        /// </summary>
        protected ExtractorBase(string projectPath, string resultFile, bool extendedLog = false)
        {
            _projectPath = projectPath;
            _resultFile = resultFile;
            _extendedLog = extendedLog;
            Logger.ExtendenLog = _extendedLog;

            Logger.WriteLog("Logging is on.");
        }

        /// <summary>
        /// Probes writability by deleting any existing result file, creating it and deleting it
        /// again, so after a successful call no result file is left behind, not even an earlier
        /// one. Any exception is logged and gives false.
        /// </summary>
        protected bool ValidateResultFileCanBeWritten()
        {
            var canWrite = false;

            try
            {
                if (File.Exists(_resultFile))
                {
                    File.Delete(_resultFile);
                }
                    
                var fileStream = new FileStream(_resultFile, FileMode.OpenOrCreate);
                canWrite = fileStream.CanWrite;
                fileStream.Close();
            }
            catch (Exception e)
            {
                Logger.WriteLog("Result file cannot be written: " + e.Message);
                return false;
            }

            File.Delete(_resultFile);
            return canWrite;
        }

        protected ErrorCode ProjectFileExists()
        {
            if (!File.Exists(_projectPath))
            {
                return ErrorCode.ProjectFileDoesNotExist;
            }
            return ErrorCode.Ok;
        }

        /// <summary>
        /// Tries a recursive delete twice. The second attempt follows a finalizer wait and a
        /// garbage collection, which can release file handles still held by undisposed objects.
        /// Both failures are only logged, so the method never throws.
        /// </summary>
        protected void RemoveTempFolder()
        {
            try
            {
                if (Directory.Exists(TempFolder))
                    Directory.Delete(TempFolder, true);
            }
            catch (Exception)
            {
                Logger.WriteLog("Temp folder could not be deleted on first try.");
                try
                {
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                    if (Directory.Exists(TempFolder))
                        Directory.Delete(TempFolder, true);
                }
                catch (Exception)
                {
                    Logger.WriteLog("Temp folder could not be deleted on second try.");
                }
            }
        }

        /// <summary>
        /// Does nothing when a temp folder is already set, so repeated calls keep one folder;
        /// otherwise it creates a new GUID-named folder under the system temp path.
        /// </summary>
        protected void CreateTempFolder()
        {
            if (_tempFolder == null)
            {
                _tempFolder = Path.Combine(Path.Combine(Path.GetTempPath(), "SelsatiaHomeServer"), Guid.NewGuid().ToString());
                if (!Directory.Exists(_tempFolder))
                {
                    Directory.CreateDirectory(_tempFolder);
                }
            }
        }

        protected void ExtractProjectContainer()
        {
            try
            {
                // Extraction is skipped when the folder already holds files at its top level, so a
                // folder filled earlier is reused as it is; exceptions reach the caller unchanged.
                if (!Directory.EnumerateFiles(TempFolder).Any())
                {
                    using (ZipFile projectFile = new ZipFile(_projectPath))
                    {
                        ExtractAllInsideFolder(projectFile, TempFolder);
                    }
                    Logger.WriteLog("Project successfully extracted");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Checks every entry before extracting any: each name is resolved against the target
        /// folder and must still start with it, otherwise IOException is thrown and nothing is
        /// written. The trailing separator on basePath means a target folder a rejects an entry
        /// that resolves into a sibling folder ab, which a prefix test without the separator would
        /// accept.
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
        /// Ok maps to an empty string, and any code not listed maps to a generic message pointing
        /// to the log option.
        /// </summary>
        internal static string GetTextForErrorCode(ErrorCode returnCode)
        {
            switch (returnCode)
            {
                case ErrorCode.Ok:
                    return "";

                case ErrorCode.ProjectFileDoesNotExist:
                    return "The specified project file does not exist.";

                case ErrorCode.ResultFileCannotBeCreated:
                    return "The specified result file cannot be created.";

                case ErrorCode.GroupAddressOutOfRange:
                    return "A group address was out of range. The project is corrupted.";

                case ErrorCode.ProjectFolderContainsNoProjectFile:
                    return "The project folder does not contain a project file.";

                case ErrorCode.NotExactlyOneProjectNodeInXml:
                    return "There is not exactly one project node in the project xml.";

                case ErrorCode.PasswordIncorrect:
                    return "The specified password for the project was incorrect.";

                case ErrorCode.ProjectWithSpecifiedIdNotExist:
                    return "A project with the specified ID doesn't exist in the knxproj container.";

                case ErrorCode.ProjectIsNotPasswordProtected:
                    return "The specified project is unexpectedly not protected by a password.";

                case ErrorCode.PasswordProtectedZipFileNotExist:
                    return "The zip file for the password protected project cannot be found.";

                case ErrorCode.InvalidNumberOfArguments:
                    return "The number of arguments is invalid for the selected operation.";

                case ErrorCode.InstallationFileMissing:
                    return "The installation file (0.xml) is missing.";
                case ErrorCode.SchemaVersionNotFound:
                    return "The schema version of the installation file (0.xml) can not be identified. For further use the log option.";
                default:
                    return "An unexpected error occured. For further use the log option.";
            }
        }

        /// <summary>
        /// Builds a result document whose root holds one returnCode element with errorCode set to
        /// 0; the decorator passes that element on when a run fails.
        /// </summary>
        public static XmlDocument PrepareResultFile()
        {
            var resultDoc = CreateXmlDocumentWithRootElement("result");

            var returnCode = resultDoc.CreateNode(XmlNodeType.Element, "returnCode", "");

            var errorCode = resultDoc.CreateAttribute("errorCode");
            returnCode.Attributes?.Append(errorCode);
            errorCode.Value = "0";
            // The root is found by tag name; that gives the single result element created just
            // above.
            resultDoc.GetElementsByTagName("result")[0].AppendChild(returnCode);
            return resultDoc;
        }

        protected void PrepareFileWithRootElement(string rootName)
        {
            XmlDocument xml = CreateXmlDocumentWithRootElement(rootName);
            _resultDoc = xml;
        }

        /// <summary>
        /// The root gets an xmlns:xsi declaration and an xsi:noNamespaceSchemaLocation attribute,
        /// so the output names its schema without putting elements in a namespace.
        /// </summary>
        protected static XmlDocument CreateXmlDocumentWithRootElement(string rootName)
        {
            XmlDocument xml = CreateXmlDocumentWithStandardDeclaration();
            XmlNode node;

            node = xml.CreateNode(XmlNodeType.Element, rootName, "");
            var xmlns = xml.CreateAttribute("xmlns", "xsi", "http://www.w3.org/2000/xmlns/");
            xmlns.Value = "http://www.w3.org/2001/XMLSchema-instance";
            node.Attributes.Append(xmlns);

            var noNamespace = xml.CreateAttribute("xsi", "noNamespaceSchemaLocation",
                "http://www.w3.org/2001/XMLSchema-instance");
            node.Attributes.Append(noNamespace);
            noNamespace.Value = "http://schemas.example/Homeserver/Ets4Xml2Hsxml2";

                xml.AppendChild(node);
            return xml;
        }

        /// <summary>
        /// The declaration is added first because XmlDocument requires it before the root element.
        /// </summary>
        private static XmlDocument CreateXmlDocumentWithStandardDeclaration()
        {
            XmlDocument xml = new XmlDocument();
            XmlDeclaration xmldecl = xml.CreateXmlDeclaration("1.0", "UTF-8", string.Empty);
            xml.AppendChild(xmldecl);

            return xml;
        }

        /// <summary>
        /// Reads the xmlns attribute of the first CYTEZA element once and caches it, so later calls
        /// return the first value even for another document. The document must contain such an
        /// element with that attribute.
        /// </summary>
        protected string GetNamespaceFromDocument(XmlDocument installationDoc)
        {
            if (_cytezaNamespace == null)
            {
                XmlNode node;
                node = installationDoc.GetElementsByTagName("CYTEZA")[0];

                if (node.Attributes != null) _cytezaNamespace = node.Attributes["xmlns"].Value;
            }

            return _cytezaNamespace;
        }
    }
}
