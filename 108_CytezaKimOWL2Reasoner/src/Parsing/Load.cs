/*
 * Reads an ontology document through dotNetRdf's parser into the reasoner's RDF consumer.
 */
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.ProgressReporting;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.Parsing.Adapters.DotnetRdf;
using VDS.RDF.Parsing;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    public enum RDFFileFormat
    {
        Turtle,
    }

    public static class Load
    {
        /// <summary>The physical IRI of a document that was read from a stream of unknown origin.</summary>
        private static readonly Iri AnonymousDocument = Iris.GetOrAdd("anonymous://ontology");

        /// <summary>
        /// Parses the document into a new consumer, which hands out the ontology's parts through
        /// <see cref="IRDFConsumer.HandleParseResult{T}"/>.
        /// </summary>
        public static IRDFConsumer From(RDFFileFormat format, Iri physical, TextReader stream, Action<ParsingProgress> progressCallback = null)
        {
            var consumer = new RDFConsumer(progressCallback);
            Into(consumer, format, physical, stream);
            return consumer;
        }

        /// <summary>
        /// Parses the document into the given consumer, for example one that already holds an ontology.
        /// </summary>
        public static void Into(IRDFConsumer consumer, RDFFileFormat format, Iri physical, TextReader stream)
        {
            var handler = new RDFHandler(physical, consumer);
            switch (format)
            {
                case RDFFileFormat.Turtle:
                    new TurtleParser().Load(handler, stream);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, null);
            }
        }

        public static ImmutableOntology FromTurtleAsImmutableOntology(TextReader reader, Iri? physical = null, TextWriter log = null, Action<ParsingProgress> progressCallback = null)
        {
            return From(RDFFileFormat.Turtle, physical ?? AnonymousDocument, reader, progressCallback)
                .HandleParseResult((identity, declarations, axioms) => new ImmutableOntology(identity, declarations, axioms), log);
        }
    }
}
