/*
 * Turns a stream of RDF triples into OWL declarations, axioms and an ontology identity. It works
 * in two phases: Statement collects every triple into a shared IndexedStatements store, then
 * EndModel runs a fixed chain of parsers over that store. The order matters because later stages
 * read earlier results: lists and declarations feed the anonymous class expression parser, and the
 * axiom parser uses declarations and class expressions. Progress is measured by how many triples
 * have left the store. HandleParseResult should be called after EndModel; it hands the collected
 * results to a caller-supplied function and can write the triples nothing consumed.
 */
using System;
using System.IO;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.LoggingMicrosoftExtension;
using Cyteza.Kim.Common.ProgressReporting;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.OWL2Reasoner.Logging;
using Microsoft.Extensions.Logging;
using VDS.RDF;
using Extensions = VDS.RDF.Extensions;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    /// <summary>
    /// Parses from RDF into OWL concepts.
    /// </summary>
    internal class RDFConsumer : IRDFConsumer
    {
        private static readonly ILogger Logger = LibraryLogging.CreateLogger("OWLParsing");
        /// <summary>
        /// The one triple store shared by every parsing stage; each stage reads from it, and
        /// progress counts the triples that are gone from it.
        /// </summary>
        private readonly IndexedStatements indexedStatements = new IndexedStatements();
        private readonly RDFLists rdfLists = new RDFLists();
        private readonly OWLOntologyIdentityParser ontologyIdentityParser = new OWLOntologyIdentityParser();
        private readonly OWLDeclarationParsers declarationParsers = new OWLDeclarationParsers();
        private readonly RDFReificationBlankNodes reificationBlankNodes = new RDFReificationBlankNodes();
        private readonly OWLAnonymousClassExpressionParsers anonymousClassExpressionParsers = new OWLAnonymousClassExpressionParsers();
        /// <summary>
        /// Built in the constructor rather than inline because it needs the store, the declaration
        /// set and the anonymous class expression set owned by the fields above.
        /// </summary>
        private readonly OWLAxiomParsers axiomParsers;
        private readonly Action<ParsingProgress> progressCallback;

        public RDFConsumer(Action<ParsingProgress> progressCallback = null)
        {
            this.progressCallback = progressCallback;
            axiomParsers = new OWLAxiomParsers(indexedStatements, declarationParsers.Declarations, anonymousClassExpressionParsers.AnonymousClassExpressions);
        }

        /// <summary>
        /// Seeds the consumer with declarations and axioms parsed earlier, so new triples are
        /// resolved against them and the earlier results are returned along with new ones.
        /// Declarations are written by key, so a duplicate key replaces the existing entry; axioms
        /// are appended with Add.
        /// </summary>
        public RDFConsumer(OWLDeclarations declarations, OWLAxioms axioms)
            : this(null)
        {
            foreach (var annotationProperty in declarations.OWLAnnotationProperties)
            {
                declarationParsers.Declarations.OWLAnnotationProperties[annotationProperty.Key] = annotationProperty.Value;
            }
            foreach (var owlClass in declarations.OWLClasses)
            {
                declarationParsers.Declarations.OWLClasses[owlClass.Key] = owlClass.Value;
            }
            foreach (var dataProperty in declarations.OWLDataProperties)
            {
                declarationParsers.Declarations.OWLDataProperties[dataProperty.Key] = dataProperty.Value;
            }
            foreach (var datatype in declarations.OWLDatatypes)
            {
                declarationParsers.Declarations.OWLDatatypes[datatype.Key] = datatype.Value;
            }
            foreach (var namedIndividual in declarations.OWLNamedIndividuals)
            {
                declarationParsers.Declarations.OWLNamedIndividuals[namedIndividual.Key] = namedIndividual.Value;
            }
            foreach (var objectProperty in declarations.OWLObjectProperties)
            {
                declarationParsers.Declarations.OWLObjectProperties[objectProperty.Key] = objectProperty.Value;
            }

            foreach (var axiom in axioms.AnnotationAssertions)
            {
                axiomParsers.Axioms.AnnotationAssertions.Add(axiom);
            }
            foreach (var axiom in axioms.ClassAssertions)
            {
                axiomParsers.Axioms.ClassAssertions.Add(axiom);
            }
            foreach (var axiom in axioms.EquivalentClasses)
            {
                axiomParsers.Axioms.EquivalentClasses.Add(axiom);
            }
            foreach (var axiom in axioms.DataPropertyAssertions)
            {
                axiomParsers.Axioms.DataPropertyAssertions.Add(axiom);
            }
            foreach (var axiom in axioms.ObjectPropertyAssertions)
            {
                axiomParsers.Axioms.ObjectPropertyAssertions.Add(axiom);
            }
            foreach (var axiom in axioms.SubClassOfs)
            {
                axiomParsers.Axioms.SubClassOfs.Add(axiom);
            }
            foreach (var axiom in axioms.SubDataPropertyOfs)
            {
                axiomParsers.Axioms.SubDataPropertyOfs.Add(axiom);
            }
            foreach (var axiom in axioms.SubObjectPropertyOfs)
            {
                axiomParsers.Axioms.SubObjectPropertyOfs.Add(axiom);
            }
            foreach (var axiom in axioms.ObjectPropertyDomainAxioms)
            {
                axiomParsers.Axioms.ObjectPropertyDomainAxioms.Add(axiom);
            }
            foreach (var axiom in axioms.ObjectPropertyRangeAxioms)
            {
                axiomParsers.Axioms.ObjectPropertyRangeAxioms.Add(axiom);
            }
            foreach (var axiom in axioms.DataPropertyDomainAxioms)
            {
                axiomParsers.Axioms.DataPropertyDomainAxioms.Add(axiom);
            }
            foreach (var axiom in axioms.DataPropertyRangeAxioms)
            {
                axiomParsers.Axioms.DataPropertyRangeAxioms.Add(axiom);
            }
        }

        public void StartModel(Iri physicalIri)
        {
            LogMessages.CollectingRDFStatements(Logger);
        }

        public void EndModel(bool ok)
        {
            // The store's size before any stage runs is the total for all progress reports; each
            // later report passes count minus what is still stored. For example, with 1000 triples
            // of which 120 remain after list parsing, the report is 880 of 1000.
            int count = indexedStatements.Count;
            progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.RdfgGraphParsing, 0, count));

            LogMessages.StartRDFStatementParsing(Logger, count);
            LogMessages.ParsingConcept(Logger, "rdf:Lists");

            // Lists must be parsed first because the anonymous class expression stage receives
            // rdfLists and reads list members from it.
            rdfLists.Parse(indexedStatements);
            progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.RdfgGraphParsing, count - indexedStatements.Count, count));

            LogMessages.ParsingConcept(Logger, "OWL ontology identity");

            ontologyIdentityParser.Parse(indexedStatements);
            progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.RdfgGraphParsing, count - indexedStatements.Count, count));

            LogMessages.ParsingConcept(Logger, "OWL declarations");

            // Declarations are parsed before class expressions and axioms, which both take the
            // declaration collection.
            declarationParsers.Parse(indexedStatements);
            progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.RdfgGraphParsing, count - indexedStatements.Count, count));

            LogMessages.ParsingConcept(Logger, "RDF reification blank nodes");

            reificationBlankNodes.Parse(indexedStatements);
            progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.RdfgGraphParsing, count - indexedStatements.Count, count));

            LogMessages.ParsingConcept(Logger, "OWL anonymous class expressions");

            anonymousClassExpressionParsers.Parse(indexedStatements, rdfLists, declarationParsers.Declarations);
            progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.RdfgGraphParsing, count - indexedStatements.Count, count));

            LogMessages.ParsingConcept(Logger, "OWL axioms");

            // The axiom stage runs last; it was given the store, declarations and class
            // expressions at construction, so it needs no arguments here.
            axiomParsers.Parse();

            LogMessages.EndRDFStatementParsing(Logger);

            // Whatever is still in the store at this point was not consumed by any stage, and it
            // is written to the debug log.
            GenerateLoggingInformationWithLogger(Logger);

            // The final report is always count of count, even if triples remain unparsed.
            progressCallback?.Invoke(new ParsingProgress(ParsingProgressPhases.RdfgGraphParsing, count, count));
        }

        public void Statement(IRDFIdentifier subj, IRDFIriNode pred, IRDFNode obj)
        {
            // Only the predicate's IRI is stored; subject and object keep their RDF node types.
            indexedStatements.Add(subj, pred.Iri, obj);
            // Converting to dotNetRDF nodes costs allocations, so it is done only when debug
            // logging is on.
            if (Logger.IsEnabled(LogLevel.Debug))
            {
                (INode s, INode p, INode o) = ToINodeTriple(subj, pred.Iri, obj);
                LogMessages.AddingRDFStatement(Logger, s.ToString(), p.ToString(), o.ToString());
            }
        }

        public T HandleParseResult<T>(Func<IOWLOntologyIdentity, OWLDeclarations, OWLAxioms, T> func, TextWriter log = null)
        {
            GenerateLoggingInformation(log);

            // If no ontology identity was parsed, the caller still gets an identity object, built
            // from two nulls, instead of null.
            IOWLOntologyIdentity ontologyIdentity = ontologyIdentityParser.GetOntologyIdentity() ?? new OWLOntologyIdentity(null, null);

            return func(ontologyIdentity, declarationParsers.Declarations, axiomParsers.Axioms);
        }

        private void GenerateLoggingInformation(TextWriter log)
        {
            // A null writer means the caller wants no diagnostic report, so nothing is built.
            if (log == null)
            {
                return;
            }

            log.WriteLine("The RDF consumer runs in two main phases: first it collects all RDF statements in an efficient internal structure.");
            log.WriteLine("Then it parses the collected statements into OWL concepts.");
            log.WriteLine("When an OWL concept is parsed, the corresponding RDF statements are (should be) removed from the internal structure.");
            log.WriteLine("For example, when the triple 'x rdf:type owl:ReflexiveProperty .' appears in the output below, it follows that x was not parsed as being a reflexive object property.");
            log.WriteLine("It is important to note that *some* output below is expected, because the parser does not cover the full OWL2 specification.");
            log.WriteLine("The following statements still remain in the internal structure:");

            IGraph graph = new Graph();
            // The remaining triples are copied into a dotNetRDF graph so they can be written as
            // compact Turtle.
            indexedStatements.Accept((subj, pred, obj) =>
            {
                (INode s, INode p, INode o) = ToINodeTriple(subj, pred, obj);
                VDS.RDF.Extensions.Assert(graph, s, p, o);
            });
            log.WriteLine("### Remaining statements");
            // The true flag keeps log open after saving, which is needed because the closing
            // marker is written to it next.
            new VDS.RDF.Writing.CompressingTurtleWriter().Save(graph, log, true);
            log.WriteLine("### End of remaining statements");
        }

        private void GenerateLoggingInformationWithLogger(ILogger logger)
        {
            logger.LogDebug("The OWLReasoner does not cover the full OWL2 specification. The following statements are not parsed:");
            indexedStatements.Accept((subj, pred, obj) =>
            {
                (INode s, INode p, INode o) = ToINodeTriple(subj, pred, obj);
                logger.LogDebug("{subj} - {pred} - {obj}.", s.ToString(), p.ToString(), o.ToString());
            });
            logger.LogDebug("### End of remaining statements");
        }

        /// <summary>
        /// Converts the parser's node types to dotNetRDF nodes for logging and writing. Only IRI
        /// and blank subjects and IRI, blank and literal objects are handled; any other node type
        /// throws NotImplementedException.
        /// </summary>
        private (INode s, INode p, INode o) ToINodeTriple(IRDFIdentifier subj, Iri pred, IRDFNode obj)
        {
            INode s;
            switch (subj)
            {
                case RDFUri uri:
                    s = new UriNode(uri.Uri);
                    break;
                case RDFBlank blank:
                    s = new BlankNode(blank.InternalID);
                    break;
                default:
                    throw new NotImplementedException(subj.GetType().ToString());
            }

            // The predicate Iri is cast to string and parsed as a System.Uri, so an IRI that Uri
            // rejects throws here.
            INode p = new UriNode(new Uri((string)pred));

            INode o;
            switch (obj)
            {
                case RDFUri uri:
                    o = new UriNode(uri.Uri);
                    break;
                case RDFBlank blank:
                    o = new BlankNode(blank.InternalID);
                    break;
                case RDFLiteral literal:
                    // A literal with a language tag becomes a language-tagged node and its
                    // datatype is not used; one without a tag takes its datatype IRI.
                    o = literal.Language is null ? new LiteralNode(literal.Value, new Uri((string)literal.Datatype.Iri), true) : new LiteralNode(literal.Value, literal.Language, true);
                    break;
                default:
                    throw new NotImplementedException(obj.GetType().ToString());
            }

            return (s, p, o);
        }
    }
}
