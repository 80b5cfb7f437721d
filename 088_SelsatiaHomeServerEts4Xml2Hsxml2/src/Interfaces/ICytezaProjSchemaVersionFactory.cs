/*
 * Contract for building a schema version object from a project path and a project identifier.
 */
namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces {
    internal interface ICytezaProjSchemaVersionFactory {
        ICytezaProjSchemaVersion Create(string projectPath, string projectId);
    }
}
