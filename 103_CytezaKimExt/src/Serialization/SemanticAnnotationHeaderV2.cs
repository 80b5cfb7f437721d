/*
 * Read-only header for serialization format 2, holding the ontology version IRI, the semantic
 * dictionary version, the MacVersion number and a prefix lookup. SerializationFormatVersion always
 * reports 2.
 */
using System.Collections.Generic;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.Ext.Serialization
{
    internal class SemanticAnnotationHeaderV2 : ISemanticAnnotationHeader
    {
        public SemanticAnnotationHeaderV2(Iri ontologyVersion, int semanticDictionaryVersion, int macVersion, IDictionary<string,string> prefixLookup)
        {
            OntologyVersion = ontologyVersion;
            SemanticDictionaryVersion = semanticDictionaryVersion;
            MacVersion = macVersion;
            // The dictionary is stored as given, so later changes made by the caller show through
            // PrefixLookup.
            PrefixLookup = prefixLookup;
        }

        public int SerializationFormatVersion => 2;

        public Iri OntologyVersion { get; }

        public int SemanticDictionaryVersion { get; }

        public int MacVersion { get; }

        public IDictionary<string, string> PrefixLookup { get; }
    }
}
