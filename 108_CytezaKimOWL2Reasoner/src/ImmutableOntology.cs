/*
 * Adds a method that returns a new RDFConsumer on each call, seeded with this ontology's
 * declarations and axioms.
 */
using Cyteza.Kim.OWL2Reasoner.Parsing;

namespace Cyteza.Kim.OWL2Reasoner
{
    public class ImmutableOntology 
        : OntologyBase
    {
        public ImmutableOntology( IOWLOntologyIdentity identity, OWLDeclarations declarations, OWLAxioms axioms )
            : base( identity, declarations, axioms )
        {
        }

        public IRDFConsumer CreateContextualConsumer() =>
            new RDFConsumer( Declarations, Axioms );
    }
}
