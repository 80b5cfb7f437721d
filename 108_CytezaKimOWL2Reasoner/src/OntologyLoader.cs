/*
 * Loads an ontology from Turtle together with the reasoner over it, or extends a loaded ontology by
 * a further Turtle document.
 */
using Cyteza.Kim.OWL2Reasoner.Parsing;

namespace Cyteza.Kim.OWL2Reasoner
{
    public static class OntologyLoader
    {
        public static (ImmutableOntology immutableOntology, BasicKimLibReasoner reasoner) LoadOntologyAndReasonerFromTurtle(Stream turtle)
        {
            using var reader = new StreamReader(turtle);
            var ontology = Load.FromTurtleAsImmutableOntology(reader);
            return (ontology, new BasicKimLibReasoner(ontology));
        }

        /// <summary>
        /// Reads the document into a consumer that already holds the ontology's declarations and
        /// axioms, so the new statements may use what the ontology declares; the ontology itself stays as it is.
        /// </summary>
        public static (ImmutableOntology immutableOntology, BasicKimLibReasoner reasoner) LoadAdditionalOntologyData(ImmutableOntology ontology, Stream additionalTurtle)
        {
            var consumer = ontology.CreateContextualConsumer();
            using (var reader = new StreamReader(additionalTurtle))
            {
                Load.Into(consumer, RDFFileFormat.Turtle, ontology.OntologyIdentity.DefaultDocumentIRI ?? Common.Interned.Iris.GetOrAdd("anonymous://ontology"), reader);
            }
            var extended = consumer.HandleParseResult((identity, declarations, axioms) => new ImmutableOntology(identity, declarations, axioms));
            return (extended, new BasicKimLibReasoner(extended));
        }
    }
}
