/*
 * Static factory that builds a ProjectInfoCollector from a project path and a result file, with
 * extended logging off unless the caller asks for it.
 */
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Shared;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.PreSchema20 {
    public class ProjectInfoCollectorFactory {
        public static ProjectInfoCollector Create(string projectPath, string resultFile, bool extendedLog = false) 
            => new ProjectInfoCollector(projectPath, resultFile, extendedLog);
    }
}
