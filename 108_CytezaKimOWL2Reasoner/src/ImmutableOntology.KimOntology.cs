/*
 * Loads the bundled ontology from the default content provider as Turtle and exposes a fixed set
 * of well-known classes as static properties. Create parses the stream and then passes the
 * resulting identity, declarations and axioms to the private constructor through
 * HandleParseResult, so instances come only from Create.
 */
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.KimContentProvider;
using Cyteza.Kim.OWL2Reasoner.Parsing;
using Cyteza.Kim.Vocabularies.Predefined;
using System.IO;

using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;
using PredefinedVocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.OWL2Reasoner
{
    public class KimOntology
        : ImmutableOntology
    {
        #region Constructors
        KimOntology( IOWLOntologyIdentity identity, OWLDeclarations declarations, OWLAxioms axioms )
            : base( identity, declarations, axioms )
        {
        }

        public static KimOntology Create( TextWriter? log = null )
        {
            var kim = KimContentProvider.KimContentProvider.Default;

            // The reader is disposed when Create returns, after both parsing and result handling
            // have finished with it.
            using var ontologyReader = new StreamReader( kim.OntologyContent );

            var r = Load.From(
                 format: RDFFileFormat.Turtle,
                 physical: kim.PhysicalIri,
                 stream: ontologyReader );

            // The optional log goes to HandleParseResult together with the factory lambda, which
            // is the only path to the private constructor.
            return r.HandleParseResult( ( i, d, a ) => new KimOntology( i, d, a ), log );
        }
        #endregion

        /// <summary>
        /// These class handles are built once during type initialization from vocabulary IRIs and
        /// do not depend on any loaded ontology, so they can be used without calling Create.
        /// </summary>
        public static IOWLClass ApplicationFunction { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2Core >( KNXv2Core.ApplicationFunction ) );

        public static IOWLClass Aspect { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2Core >( KNXv2Core.Aspect ) );

        public static IOWLClass Datapoint { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv1 >( KNXv1.Datapoint ) );

        public static IOWLClass DatapointType { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2 >( KNXv2.DatapointType ) );

        public static IOWLClass Device { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2Core >( KNXv2Core.Device ) );

        /// <summary>
        /// Unlike the other classes, this class IRI comes from a literal string interned through
        /// Iris.GetOrAdd rather than from a vocabulary term.
        /// </summary>
        public static IOWLClass Fb417 { get; }
            = new OWLClass( Iris.GetOrAdd( "http://schema.cyteza.org/2020/ontology/dictionaries/dic#fb.417" ) );

        public static IOWLClass Location { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2Loc >( KNXv2Loc.Location ) );

        public static IOWLClass QuantityKind { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2Tag >( KNXv2Tag.QuantityKind ) );

        public static IOWLClass Site { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2Loc >( KNXv2Loc.Site ) );

        public static IOWLClass Tag { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2Tag >( KNXv2Tag.Tag ) );

        public static IOWLClass Thing { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2Core >( KNXv2Core.Thing ) );

        public static IOWLClass Trade { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv2Tag >( KNXv2Tag.Trade ) );

        public static IOWLClass TypedPoint { get; }
            = new OWLClass( PredefinedVocabularies.Iri< KNXv1 >( KNXv1.TypedPoint ) );
    }
}
