/*
 * Picks the converter for a project archive by checking, in order, that the archive exists,
 * unpacking it when no working folder is given, and reading the schema version from the
 * installation file 0.xml inside the project's subfolder. Failures reported through the shared
 * static Error code are checked after each step, and any such failure yields a converter that only
 * returns that code, still wrapped so the result file gets written. Version 20 and above gets the
 * newer converter, wrapped to write the result file; versions 1 to 19 get the older converter,
 * which takes the result file path itself.
 */
using System.Collections.Generic;
using System.IO;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.PreSchema20;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser;
using Error = Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared.Error;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2
{
    public class KnxprojToHsxml2ConverterFactory
    {

        public IKnxprojToHsxml2Converter Create(string projectPath, string hsxmlPath, string resultFile, 
            string projectId, string workingFolder, bool extendedLog = false)
        {
            // Overload without a password; a null password means only the outer archive is
            // unpacked.
            return Create(projectPath, hsxmlPath, resultFile, projectId, null, workingFolder, extendedLog);
        }

        public IKnxprojToHsxml2Converter Create(string projectPath, string hsxmlPath, string resultFile, 
            string projectId, string password, string workingFolder, bool extendedLog = false)
        {
            // Sets the process-wide log switch, which the Logger reads for every later message.
            Logger.ExtendenLog = extendedLog;
            CheckProjectFileExists(projectPath);

            if(!Error.NoError)
            {
                return new HomeServerConversionResultDecorator(new NoConverterAvailable(Error.LastEncounteredError), resultFile);
            }

            // With a caller-supplied folder nothing is unpacked and the folder is used as it
            // stands; otherwise a new temporary folder is created and the archive is extracted
            // into it.
            var workFolderObj = workingFolder == null ?
                _workingDirectoryFactory.CreateAndTryExtractPasswordProtectedProject(projectPath, projectId, password) :
                null;
            workingFolder = workingFolder ?? workFolderObj.Path;

            if (!Error.NoError)
            {
                return new HomeServerConversionResultDecorator(new NoConverterAvailable(Error.LastEncounteredError), resultFile);
            }

            // For example, a working folder W and project id P give W/P/0.xml.
            var installationPath = Path.Combine(workingFolder, projectId, "0.xml");

            var cytezaProjSchemaVersion = _cytezaProjSchemaVersion.Create(installationPath, projectId);

            if (!Error.NoError)
            {
                return new HomeServerConversionResultDecorator(new NoConverterAvailable(Error.LastEncounteredError), resultFile);
            }

            if (cytezaProjSchemaVersion.Version >= 20)
            {
                Logger.WriteLog($"Reading schema version {cytezaProjSchemaVersion}");

                var hsxmlProjectCytezaBasePath = Path.Combine(workingFolder, projectId);

                return new HomeServerConversionResultDecorator(
                    new KnxprojToHsxml2Converter20(workingFolder, cytezaProjSchemaVersion.Namespace, installationPath, hsxmlPath, hsxmlProjectCytezaBasePath),
                    resultFile);
            }

            // Only versions 1 to 19 get here, since 20 and above returned in the branch before.
            if (cytezaProjSchemaVersion.Version > 0)
            {
                Logger.WriteLog($"Reading schema version {cytezaProjSchemaVersion}");

                return new KnxprojToHsxml2Converter(projectPath, hsxmlPath, resultFile, projectId, password, extendedLog, workingFolder);
            }

            // Reached for a version of 0 or below; the converter returns whatever code Error holds
            // at this point.
            return new HomeServerConversionResultDecorator(new NoConverterAvailable(Error.LastEncounteredError), resultFile);

        }

        private class NoConverterAvailable : IKnxprojToHsxml2Converter
        {
            private readonly ErrorCode _lastEncounteredError;
            public NoConverterAvailable(ErrorCode lastEncounteredError)
            {
                _lastEncounteredError = lastEncounteredError;
            }

            public ErrorCode ExecuteConversionKnxprojToHsxml2()
            {
                return _lastEncounteredError;
            }

            /// <summary>
            /// These get-only properties are never assigned, so they read as null.
            /// </summary>
            public IEnumerable<GroupAddress> ListOfGroupAddresses { get; }
            public IEnumerable<GroupRange> ListOfGroupRanges { get; }
            public IEnumerable<GroupAddress> DeviceInstanceConnectors { get; }
        }

        private void CheckProjectFileExists(string cytezaProjectFilePath)
        {
            if (!File.Exists(cytezaProjectFilePath))
                Error.LastEncounteredError = ErrorCode.ProjectFileDoesNotExist;
        }

        private readonly IWorkingDirectoryFactory _workingDirectoryFactory = new WorkingDirectoryFactory();
        private readonly ICytezaProjSchemaVersionFactory _cytezaProjSchemaVersion = new CytezaProjSchemVersionFactory();
    }
}
