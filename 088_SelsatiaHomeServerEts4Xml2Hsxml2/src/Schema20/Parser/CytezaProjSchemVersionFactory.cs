/*
 * Finds the schema version of an installation XML file: it checks that the file exists, reads the
 * xmlns attribute of the first CYTEZA element, and parses the last '/'-separated segment of that
 * namespace as an integer. Failures are logged and recorded in Error.LastEncounteredError rather
 * than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces;
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class CytezaProjSchemVersionFactory : ICytezaProjSchemaVersionFactory
    {
        public ICytezaProjSchemaVersion Create(string xmlFilePath, string projectId)
        {
            CheckInstallationFile(xmlFilePath);
            // A missing file returns a result with Version -1 and a null namespace, while an error
            // that Error.NoError reports at this point returns null instead.
            if (!InstallationCanBeFound(xmlFilePath))
                return new CytezaProjSchemaVersion { Namespace = null, Version = -1 };
            if (!Error.NoError)
                return null;

            var cytezaSchemaNamesapce = GetNamespaceFromCyteza(xmlFilePath);
            var schemaVersion = GetVersion(cytezaSchemaNamesapce);
            return new CytezaProjSchemaVersion { Namespace = cytezaSchemaNamesapce, Version = schemaVersion };
        }

        private int GetVersion(string cytezaSchemaAttribute)
        {
            int version = -1;
            // The null-conditional covers the whole chain, so a null namespace passes null to
            // TryParse and fails; a namespace ending in "/20" yields 20, and one ending in "/"
            // gives an empty segment and -1.
            if (!int.TryParse(cytezaSchemaAttribute?.Split('/').LastOrDefault(), out version))
            {
                version = -1;
                Logger.WriteLog($"Unable to parse schema version from installation file (0.xml)");
                Error.LastEncounteredError = ErrorCode.SchemaVersionNotFound;
            }

            return version;
        }

        private void CheckInstallationFile(string xmlFilePath)
        {
            if (!InstallationCanBeFound(xmlFilePath))
            {
                Logger.WriteLog("the installation file is missing from the project.");
                Error.LastEncounteredError = ErrorCode.InstallationFileMissing;
            }
        }

        private static bool InstallationCanBeFound(string installationXmlPath)
        {
            if (File.Exists(installationXmlPath))
                return true;

            return false;
        }

        private string GetNamespaceFromCyteza(string xmlFilePath)
        {
            // FileShare.ReadWrite lets the file be read while another process holds it open for
            // writing.
            using (Stream stream = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = 0;
                using (XmlReader xmlreader = XmlReader.Create(stream))
                {
                    while (xmlreader.Read())
                    {
                        // Matches by local name only, so CYTEZA under any prefix counts; null
                        // comes back when the element or its xmlns attribute is missing.
                        if (xmlreader.NodeType == XmlNodeType.Element && xmlreader.LocalName == "CYTEZA")
                        {
                            return xmlreader.GetAttribute("xmlns");
                        }
                    }
                }
            }

            return null;
        }
    }
}
