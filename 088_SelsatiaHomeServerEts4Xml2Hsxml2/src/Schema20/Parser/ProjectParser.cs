/*
 * Records the collector's code as the last error and returns the project info even when that code
 * reports a failure.
 */
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class ProjectParser
    {
        public ProjectInfo Create(string projectFolder)
        {
            Error.LastEncounteredError = ProjectInfoCollector.CollectProjectInfo(projectFolder, out ProjectInfo projetcInfo, false);
            return projetcInfo;
        }
    }
}
