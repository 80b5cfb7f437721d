/*
 * Pairs the CYTEZA namespace with its parsed schema version; -1 means no version was found.
 */
using Selsatia.HomeServer.Ets4Xml2Hsxml2.Interfaces;

namespace Selsatia.HomeServer.Ets4Xml2Hsxml2.Schema20.Parser
{
    internal class CytezaProjSchemaVersion : ICytezaProjSchemaVersion
    {
        public string Namespace { get; set; }
        public int Version { get; set; }
    }
}
