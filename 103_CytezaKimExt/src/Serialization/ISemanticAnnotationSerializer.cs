using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Kim.Predefined;

namespace Cyteza.Kim.Ext.Serialization
{
    /// <summary>The versions a semantic annotation was written against: format, ontology, dictionary and MAC, and its prefixes.</summary>
    public interface ISemanticAnnotationHeader
    {
        int SerializationFormatVersion { get; }

        Iri OntologyVersion { get; }

        int SemanticDictionaryVersion { get; }

        int MacVersion { get; }

        IDictionary<string, string> PrefixLookup { get; }
    }

    /// <summary>Writes templates and entities as a line of (prefixed) IRIs behind a version header, and reads them back.</summary>
    public interface ISemanticAnnotationSerializer
    {
        string Serialize(IEnumerable<IKimTemplate> templates);

        string Serialize(IEnumerable<IKimEntity> entities);

        string Serialize(IEnumerable<Iri> iris);

        IEnumerable<IKimTemplate> Deserialize(ISemanticAnnotationHeader versioningHeader, string semanticAnnotation);

        IEnumerable<IKimEntity> DeserializeEntities(ISemanticAnnotationHeader versioningHeader, string serializedEntities);

        bool TryDeserializeEntities(ISemanticAnnotationHeader versioningHeader, string serializedEntities, out Iri? missingIri, out IEnumerable<IKimEntity> results);

        IEnumerable<Iri> DeserializeIris(ISemanticAnnotationHeader versioningHeader, string serializedIris);

        string SerializeHeader();

        ISemanticAnnotationHeader GetHeaderOrDefault(string semanticAnnotation);
    }
}
