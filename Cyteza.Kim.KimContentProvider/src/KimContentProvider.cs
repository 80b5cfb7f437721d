/*
 * Hands out the Kim ontology (Turtle) that the Kim libraries load: by default the one built into
 * this assembly, or another one that a caller hands in.
 */
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimContentProvider
{
    public class KimContentProvider
    {
        private const string BuiltInOntology = "Cyteza.Kim.KimContentProvider.kim.ttl";

        private readonly Func<Stream> openOntology;

        public KimContentProvider(Iri physicalIri, Func<Stream> openOntology)
        {
            PhysicalIri = physicalIri;
            this.openOntology = openOntology ?? throw new ArgumentNullException(nameof(openOntology));
        }

        /// <summary>The built-in ontology.</summary>
        public static KimContentProvider Default { get; } = new KimContentProvider(
            Iris.GetOrAdd("http://schema.cyteza.org/2020/ontology/v2"),
            () => typeof(KimContentProvider).Assembly.GetManifestResourceStream(BuiltInOntology));

        /// <summary>The IRI of the document the ontology comes from.</summary>
        public Iri PhysicalIri { get; }

        /// <summary>A new stream over the ontology's Turtle text on each call; the caller disposes it.</summary>
        public Stream OntologyContent => openOntology();
    }
}
