/*
 * Builds an in-memory model of a KIM ontology: the constructor loads or receives an immutable OWL
 * ontology and a reasoner, then ParseOntology runs three steps in a fixed order. First, starting
 * at each configured root class, it walks subclasses depth-first through the reasoner. Each class
 * becomes a parsed result through From, which gathers its superclasses, restrictions, individuals
 * and annotations and passes them to a constructor chosen by class kind; classes outside the
 * considered namespaces become unparsed placeholders and end that branch of the walk. Second,
 * LinkParsedElements connects parsed classes to their parsed superclasses and subclasses, and
 * third, Validate checks super-property types, template cardinalities and has-value bindings,
 * throwing on the first inconsistency. All steps share the parsedClasses dictionary, and a nested
 * helper answers label and comment queries against the same ontology.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Exceptions;
using Cyteza.Kim.Common.LoggingMicrosoftExtension;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Common.TaggedString;
using Cyteza.Kim.Common.TaggedString.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Annotations;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Individuals;
using static Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints.AnonymousTemplateConstraint;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Values;
using Cyteza.Kim.KimParsing.Util;
using Cyteza.Kim.Kim.ExtensionMethods;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.OWL2Reasoner.Parsing;
using Cyteza.Kim.Vocabularies.Predefined;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

using Microsoft.Extensions.Logging;
using ProgressReporting = Cyteza.Kim.Common.ProgressReporting;

namespace Cyteza.Kim.KimParsing
{
    using Vocabularies = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

    /// <summary>
    /// Generate parsed elements from a KIM ontology
    /// </summary>
    public class KimParser
    {
        /// <summary>
        /// Root class IRIs where the depth-first walk starts; each one must exist in the ontology's
        /// class signature, or ParseOntology throws an ArgumentException.
        /// </summary>
        private readonly IReadOnlyCollection<Iri> kimRootClasses;
        /// <summary>
        /// Optional progress sink; every call site uses the null-conditional operator, so leaving
        /// it null simply turns progress reporting off.
        /// </summary>
        private readonly Action<ProgressReporting.ParsingProgress>? progressCallback;
        /// <summary>
        /// Shared result store, keyed by OWL class, that holds both parsed and external classes.
        /// CreateParsedElements fills it, while LinkParsedElements and Validate read it afterwards.
        /// The public ParsedClasses property returns this same dictionary, not a copy.
        /// </summary>
        private IDictionary<IOWLClass, IParsedClassResult> parsedClasses = new Dictionary<IOWLClass, IParsedClassResult>();
        /// <summary>
        /// One static logger shared by all parser instances; the LogMessages helpers write to it to
        /// mark each parsing phase.
        /// </summary>
        private static readonly ILogger Logger = LibraryLogging.CreateLogger("KimParser");

        /// <summary>
        /// Target types included in the specification
        /// </summary>
        public static readonly IReadOnlyCollection<Iri> TargetTypesAsIri = new List<Iri>
        {
            Vocabularies.Iri(KNXv2.CytezaContent)
        };

        /// <summary>
        /// Prefixes of imported ontologies to consider
        /// </summary>
        internal static readonly IReadOnlyCollection<string> PrefixesToConsider = new List<string>()
        {
            Vocabularies.GetNamespace<KNXv2>(),
            Vocabularies.GetNamespace<KNXv2Loc>(),
            Vocabularies.GetNamespace<KNXv2Core>(),
            Vocabularies.GetNamespace<KNXv2Tag>(),
            Vocabularies.GetNamespace<KNXv2Mac>(),
        };

        internal static readonly Dictionary<Iri, Iri> CategoryIndicatingProperties = new Dictionary<Iri, Iri>
        {
            { Vocabularies.Iri(KNXv2Core.Rules), Vocabularies.Iri(KNXv2.ApiCategory) }
        };

        internal static readonly IReadOnlyCollection<Iri> EntitiesWithTemplates = new List<Iri>
        {
            Vocabularies.Iri(KNXv2.Api),
            Vocabularies.Iri(KNXv2Core.Rules),
            Vocabularies.Iri(KNXv2Core.CytezaUnit),
            Vocabularies.Iri(KNXv2Core.CommonCategory),
        };

        /// <summary>
        /// Create a parser with the specified ontology
        /// </summary>
        /// <param name="ontologyData">Ontology to parse, serialized as a stream</param>
        /// <param name="kimRootClasses">Kim Root classes within the ontology</param>
        /// <param name="progressCallback"></param>
        public KimParser(Stream ontologyData, IReadOnlyCollection<Iri> kimRootClasses, Action<ProgressReporting.ParsingProgress>? progressCallback = null)
        {
            // Both fields are assigned before ParseOntology runs, because ParseOntology reads the
            // roots and the callback during the constructor.
            this.progressCallback = progressCallback;
            this.kimRootClasses = kimRootClasses;
            // A StreamReader disposes the stream it wraps by default, so the caller's stream is
            // closed when this constructor returns.
            using var readerForOntology = new StreamReader(ontologyData);
            // The callback is also passed to the Turtle loader, so loading progress reaches the
            // same sink before the parsing-phase reports begin.
            Ontology = OWL2Reasoner.Parsing.Load.FromTurtleAsImmutableOntology(readerForOntology, null, null, this.progressCallback);
            // The reasoner is built over the freshly loaded ontology, and From and Validate use it
            // for subclass, instance and type queries.
            Reasoner = new BasicKimLibReasoner(Ontology);
            // All parsing, linking and validation happen inside the constructor, so any parse or
            // validation exception is raised by the constructor itself.
            ParseOntology();
        }

        /// <summary>
        /// Create a parser with the specified ontology and reasoner, providing more control rather than passing data stream
        /// </summary>
        /// <param name="ontology">Ontology to parse</param>
        /// <param name="reasoner">Reasoner to use</param>
        /// <param name="kimRootClasses">Kim Root classes within the ontology</param>
        /// <param name="progressCallback"></param>
        public KimParser(ImmutableOntology ontology, BasicKimLibReasoner reasoner, IReadOnlyCollection<Iri> kimRootClasses, Action<ProgressReporting.ParsingProgress>? progressCallback = null)
        {
            // Same ordering rule as the stream constructor: every field that ParseOntology reads
            // is set before it is called.
            this.progressCallback = progressCallback;
            this.kimRootClasses = kimRootClasses;
            // Nothing here checks that the reasoner was built over this ontology, so the caller
            // must pass a matching pair.
            Ontology = ontology;
            Reasoner = reasoner;
            // Runs the full parse synchronously, exactly as the stream-based constructor does.
            ParseOntology();
        }

        /// <summary>
        /// The ontology parsed
        /// </summary>
        private ImmutableOntology Ontology { get; }

        /// <summary>
        /// The reasoner used for reasoning over the Ontology
        /// </summary>
        private BasicKimLibReasoner Reasoner { get; }

        /// <summary>
        /// Kim root classes within the ontology
        /// </summary>
        public IReadOnlyCollection<Iri> KimRootClasses => kimRootClasses;


        /// <summary>
        /// Parsed element for the owl:class elements received
        /// </summary>
        public IDictionary<IOWLClass, IParsedClassResult> ParsedClasses => parsedClasses;


        /// <summary>
        /// Provides a helper object that can get simple information about any annotations in the ontology 
        /// </summary>
        /// <returns></returns>
        public IKimPropertyAnnotationInformationManager GetKimPropertyAnnotationInformationManager()
        {
            // Creates a new helper on every call; it holds only the ontology reference, so
            // creating one costs little.
            return new KimPropertyAnnotationInformationManager(Ontology);
        }


        /// <summary>
        /// Helper that provides information about annotation manager 
        /// </summary>
        private class KimPropertyAnnotationInformationManager : IKimPropertyAnnotationInformationManager
        {
            /// <summary>
            /// The only state the helper holds; every query reads annotation assertion axioms
            /// straight from this ontology.
            /// </summary>
            private readonly ImmutableOntology ontology;
            /// <summary>
            /// Evaluated on every access rather than cached, so each label query looks up
            /// rdfs:label in the ontology signature again and passes the result through
            /// NullableHelper.Required with a message saying the definition is required.
            /// </summary>
            private IOWLAnnotationProperty LabelProperty => NullableHelper.Required(ontology.GetAnnotationPropertyInSignature(Vocabularies.Iri(RDFS.Label)), "Definition of the rdfs:label annotation is required within the ontology.");
            /// <summary>
            /// Same lookup pattern as LabelProperty, but for rdfs:comment; the comment queries
            /// depend on it.
            /// </summary>
            private IOWLAnnotationProperty CommentProperty => NullableHelper.Required(ontology.GetAnnotationPropertyInSignature(Vocabularies.Iri(RDFS.Comment)), "Definition of the rdfs:comment annotation is required within the ontology.");

            /// <summary>
            /// Default language that will be considered when none is specified
            /// </summary>
            private static readonly string DefaultLanguageSpecifier = "en";


            /// <summary>
            /// Stores the ontology so that the label and comment queries below can read its
            /// annotation assertions.
            /// </summary>
            public KimPropertyAnnotationInformationManager(ImmutableOntology ontology)
            {
                // Keeps a reference to the shared immutable ontology rather than a copy of its
                // annotation axioms.
                this.ontology = ontology;
            }

            /// <summary>
            /// Returns the rdfs:label values of a subject in one language. IRI-valued labels are
            /// kept whatever language is asked for, and they carry a null tag.
            /// </summary>
            public List<ILanguageTaggedString> ObtainLabelFor(Iri annotationSubjectIri, string? language = null)
            {
                // With no language given, English is used; for example, labels "Door"@en and
                // "Tür"@de with language null give only "Door" tagged en.
                language ??= DefaultLanguageSpecifier;
                // Each label assertion on the subject maps to a tagged string, or to null when it
                // is filtered out; the OfType step below then removes those nulls.
                return ontology.AnnotationAssertionAxioms(annotationSubjectIri, LabelProperty)
                    .Select((ax) =>
                    {
                        // The literal match uses string.Equals, so it is case-sensitive and exact:
                        // a literal tagged "en-GB" or with no tag fails for "en". Any value that
                        // is neither an IRI node nor a literal throws an
                        // UnsupportedFeatureException.
                        return ax.AnnotationValue switch
                        {
                            IRDFIriNode entityIri => new LanguageTaggedString(entityIri.Iri.ToString(), null),
                            IOWLLiteral literal =>
                                language.Equals(literal.LanguageTag)
                                    ? new LanguageTaggedString(literal.Value, literal.LanguageTag)
                                    : null,
                            _ => throw new UnsupportedFeatureException(
                                $"Cannot filter annotation {LabelProperty.Iri}: values are not exclusively literals or named individuals.")
                        };
                    })
                    .OfType<ILanguageTaggedString>()
                    .ToList();
            }

            /// <summary>
            /// Returns every rdfs:label value whatever its language. IRI-valued labels get an
            /// empty-string tag here, while ObtainLabelFor gives them a null tag.
            /// </summary>
            public List<ILanguageTaggedString> ObtainAllLabelsFor(Iri annotationSubjectIri)
            {
                // No language filter is applied, so every literal or IRI label appears once for
                // each assertion axiom found.
                return ontology.AnnotationAssertionAxioms(annotationSubjectIri, LabelProperty)
                    .Select((ax) =>
                    {
                        // The same three-way switch as ObtainLabelFor, without the language test;
                        // any value that is neither an IRI nor a literal throws as it does there.
                        return ax.AnnotationValue switch
                        {
                            IRDFIriNode entityIri => new LanguageTaggedString(entityIri.Iri.ToString(),
                                string.Empty),
                            IOWLLiteral literal => new LanguageTaggedString(literal.Value,
                                literal.LanguageTag),
                            _ => throw new UnsupportedFeatureException(
                                $"Cannot filter annotation {LabelProperty.Iri}: values are not exclusively literals or named individuals.")
                        };
                    }).OfType<ILanguageTaggedString>().ToList();
            }

            /// <summary>
            /// The comment counterpart of ObtainLabelFor: it returns plain strings, keeps
            /// IRI-valued comments whatever the language, and keeps literals only on an exact tag
            /// match.
            /// </summary>
            public List<string> ObtainCommentFor(Iri annotationSubjectIri, string? language = null)
            {
                // Defaults to "en" in the same way as the label query, so a null language means
                // English and not "all languages".
                language ??= DefaultLanguageSpecifier;
                // Each comment maps to a string, or to null when filtered; the Where and OfType
                // steps below drop the nulls and yield a non-nullable list.
                return ontology.AnnotationAssertionAxioms(annotationSubjectIri, CommentProperty)
                    .Select((ax) =>
                    {
                        // For example, comments "Opens"@en and "Öffnet"@de queried with language
                        // "de" yield only "Öffnet".
                        return ax.AnnotationValue switch
                        {
                            IRDFIriNode entityIri => entityIri.Iri.ToString(),
                            IOWLLiteral literal =>
                                language.Equals(literal.LanguageTag)
                                    ? literal.Value
                                    : null,
                            _ => throw new UnsupportedFeatureException(
                                $"Cannot filter annotation {CommentProperty.Iri}: values are not exclusively literals or named individuals.")
                        };
                    })
                    .Where(str => str != null)
                    .OfType<string>()
                    .ToList();
            }

            /// <summary>
            /// Returns every comment as a (language, comment) pair with no filtering. IRI-valued
            /// comments get a null language, which the null-forgiving cast lets the code build.
            /// </summary>
            public List<(string language, string comment)> ObtainAllCommentsFor(Iri annotationSubjectIri)
            {
                // One tuple is produced for each comment assertion axiom, so two identical
                // assertions yield two identical tuples.
                return ontology.AnnotationAssertionAxioms(annotationSubjectIri, CommentProperty)
                    .Select((ax) =>
                    {
                        // Literal tags pass through unchanged, so a literal without a tag yields
                        // whatever LanguageTag holds for it; unsupported value kinds throw
                        // UnsupportedFeatureException.
                        return ax.AnnotationValue switch
                        {
                            IRDFIriNode entityIri => (language: (string)null!, comment: entityIri.Iri.ToString()),
                            IOWLLiteral literal => (language: literal.LanguageTag, comment: literal.Value),
                            _ => throw new UnsupportedFeatureException(
                                $"Cannot filter annotation {CommentProperty.Iri}: values are not exclusively literals or named individuals.")
                        };
                    })
                    .ToList();
            }
        }

        /// <summary>
        /// Add provided annotation(s) to a list of annotations
        /// </summary>
        /// <param name="allAnnotationsToAdd"></param>
        /// <param name="collectionToAddAnnotationsTo"></param>
        private static void AddAnnotationIfNotExists(List<IParsedAnnotation> allAnnotationsToAdd,
            List<IParsedAnnotation> collectionToAddAnnotationsTo)
        {
            // Appends annotations one at a time, in order, and skips any whose subject IRI,
            // property IRI and value all match an annotation already in the target list. Because
            // the target list grows as the loop runs, duplicates inside the input list are dropped
            // too; for example, two identical label assertions leave one entry.
            allAnnotationsToAdd.ForEach((annotationToAdd) =>
            {
                // A linear scan of the target list for each candidate, so the cost grows with the
                // product of the two list sizes.
                if (!collectionToAddAnnotationsTo.Any((existingAnnotation) =>
                    existingAnnotation.SubjectIri == annotationToAdd.SubjectIri &&
                    existingAnnotation.Property.Iri == annotationToAdd.Property.Iri &&
                    existingAnnotation.Value.Equals(annotationToAdd.Value)
                    ))
                {
                    // Only annotations that pass the three-field check are added, and the target
                    // list is changed in place.
                    collectionToAddAnnotationsTo.Add(annotationToAdd);
                }
            });
        }

        /// <summary>
        /// Runs the three phases in order: building elements, then linking, then validation.
        /// Linking needs every class already in parsedClasses, and validation reads the
        /// restrictions and looks up the template classes that were built.
        /// </summary>
        private void ParseOntology()
        {
            // Logs the start of parsing before any class is built, so the log shows when the
            // phases begin.
            LogMessages.StartParsing(Logger);
            // The first progress report uses the ontology's class count as the total; for example,
            // with 50 classes it reports 0 of 50 before any class is parsed.
            progressCallback?.Invoke(new ProgressReporting.ParsingProgress(ProgressReporting.ParsingProgressPhases.ParsingPhase, 0, Ontology.ClassesInSignature.Count));
            // Each root starts its own depth-first walk; classes already reached from an earlier
            // root are skipped by AlreadyParsed and are not built twice.
            foreach (var entityIri in kimRootClasses)
            {
                // Throws as soon as a root IRI is missing from the class signature, which aborts
                // the constructor before any linking or validation.
                IOWLClass root = Ontology.GetClassInSignature(entityIri) ?? throw new ArgumentException($"Could not find root OWL Class {entityIri} in loaded ontology.");
                // Builds the root and then, recursively, every subclass reachable from it through
                // the reasoner.
                CreateParsedElements(root);
            }
            // Reports completion as total of total. The count of classes actually parsed can be
            // lower, because classes not reached from a root are never visited.
            progressCallback?.Invoke(new ProgressReporting.ParsingProgress(ProgressReporting.ParsingProgressPhases.ParsingPhase, Ontology.ClassesInSignature.Count, Ontology.ClassesInSignature.Count));
            // Logs the start of the linking phase, which begins only after every root walk has
            // finished.
            LogMessages.LinkingParsedElements(Logger);
            // Runs only after every reachable class exists in parsedClasses, so superclass lookups
            // can find their targets.
            LinkParsedElements();
            // Logs the start of validation, the last phase of parsing.
            LogMessages.Validation(Logger);
            // Any validation exception propagates out of the constructor, and the parser is never
            // returned to the caller.
            Validate();
            // Logged only when validation passes, since any failure before this throws.
            LogMessages.EndParsing(Logger);
        }

        /// <summary>
        /// Depth-first builder. It records the class and then recurses into the subclasses the
        /// reasoner reports. External classes are recorded as placeholders, and their subclasses
        /// are not followed.
        /// </summary>
        private void CreateParsedElements(IOWLClass owlClass)
        {
            // Logs every visit, including classes that turn out to be parsed already.
            LogMessages.CreatingParsedElement(Logger, owlClass.Iri);
            // Guards against visiting the same class twice when it is reached along several paths,
            // as with multiple inheritance. Without it, Dictionary.Add would throw on the
            // duplicate key.
            if (AlreadyParsed(owlClass))
            {
                // A revisit is only logged; the earlier result is left unchanged and the walk does
                // not go down this branch again.
                LogMessages.IriAlreadyParsed(Logger, owlClass.Iri);
                // Returning here also stops the recursion from going through the same subtree a
                // second time.
                return;
            }

            // Only classes whose IRI starts with one of the considered namespace prefixes are
            // fully parsed and walked further.
            if (!IsOwlExternalClass(owlClass))
            {
                // The class is added only after From has built it, so a throw inside From leaves
                // the class out of parsedClasses.
                parsedClasses.Add(owlClass, From(owlClass, DetermineClassResultKindAndConstruct));

                // Progress counts every stored result, placeholders included; for example, the
                // third stored class in a 50-class ontology reports 3 of 50.
                progressCallback?.Invoke(new ProgressReporting.ParsingProgress(ProgressReporting.ParsingProgressPhases.ParsingPhase, parsedClasses.Values.Count, Ontology.ClassesInSignature.Count));

                // Recursion depth follows the depth of the subclass hierarchy, and each subclass
                // goes through the same AlreadyParsed check.
                foreach (var subClass in Reasoner.GetSubClasses(owlClass, false))
                {
                    // Each subclass is fully processed, with its whole subtree, before the next
                    // sibling is visited.
                    CreateParsedElements(subClass);
                }
            }
            else
            {
                // External classes still go through From, so their restrictions, individuals and
                // annotations are gathered, but they are built as UnparsedExternalClass.
                parsedClasses.Add(owlClass, From(owlClass, UnparsedExternalClass.Construct));
                // Placeholders advance the progress count in the same way as fully parsed classes.
                progressCallback?.Invoke(new ProgressReporting.ParsingProgress(ProgressReporting.ParsingProgressPhases.ParsingPhase, parsedClasses.Values.Count, Ontology.ClassesInSignature.Count));
            }
        }
        /// <summary>
        /// Gather all annotations on provided entity
        /// </summary>
        /// <param name="subjectIri">Iri of subject entity</param>
        /// <returns>List of parsed annotations</returns>
        private List<IParsedAnnotation> AllAnnotationsFor(Iri subjectIri)
        {
            // Maps every annotation assertion on the subject, in any language and for any
            // property, to a parsed annotation.
            return Ontology.AnnotationAssertionAxioms(subjectIri).Select((owlAnnotationAssertionAxiom) =>
            {
                // Literal-valued annotations become ParsedLiteralAnnotation, and every other value
                // kind becomes a plain ParsedAnnotation, so this switch never throws.
                return owlAnnotationAssertionAxiom.AnnotationValue switch
                {
                    IOWLLiteral _ => ParsedLiteralAnnotation.From(subjectIri, owlAnnotationAssertionAxiom),
                    _ => ParsedAnnotation.From(subjectIri, owlAnnotationAssertionAxiom)
                };
            }).ToList();
        }

        /// <summary>
        /// Compile the parsed element.
        /// </summary>
        /// <param name="owlClass"></param>
        /// <param name="resultConstructor"></param>
        /// <returns></returns>
        private IParsedClassResult From(IOWLClass owlClass, Func<IOWLClass, ICollection<IOWLClass>, ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>>, ICollection<IOWLHasValueRestriction<IOWLObject>>, ICollection<IOWLNamedIndividualParseResult>, ICollection<IParsedAnnotation>, ICollection<IParsedAnnotation>, ICollection<IParsedAnnotation>, ImmutableOntology, BasicKimLibReasoner, IParsedClassResult> resultConstructor)
        {
            // These three collections gather what the loop below finds in the class's direct
            // subclass-of axioms.
            ICollection<IOWLClass> superClasses = new List<IOWLClass>();
            // Quantified restrictions are added without deduplication, so a restriction asserted
            // twice appears twice.
            ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions = new List<IOWLQuantifiedRestriction<IOWLPropertyRange>>();
            // Has-value restrictions are deduplicated below, by filler equality and by reference
            // equality of the property expression.
            ICollection<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions = new List<IOWLHasValueRestriction<IOWLObject>>();

            // get the super class expressions
            Queue<IOWLClassExpression> classExpressionsToProcess = new Queue<IOWLClassExpression>(Ontology.SubClassAxiomsForSubClass(owlClass).Select(scoe => scoe.SuperClass));

            // Annotations are kept in three separate lists: on the class itself, on data
            // properties it restricts, and on object properties it restricts.
            List<IParsedAnnotation> parsedAnnotationsForClass = new List<IParsedAnnotation>();
            // Filled only from data restrictions whose property is a named IOWLProperty.
            List<IParsedAnnotation> parsedAnnotationsForDataProperties = new List<IParsedAnnotation>();
            // Filled only from object restrictions whose property is a named IOWLProperty.
            List<IParsedAnnotation> parsedAnnotationsForObjectProperties = new List<IParsedAnnotation>();
            // The class's own annotations are gathered first, with duplicates removed.
            AddAnnotationIfNotExists(AllAnnotationsFor(owlClass.Iri), parsedAnnotationsForClass);
            // Works through the superclass expressions breadth-first. Intersections add their
            // operands back to the queue, so nested intersections are flattened whatever their
            // depth.
            while (classExpressionsToProcess.Any())
            {
                // Each expression is handled once, and the type checks below run in a fixed order.
                IOWLClassExpression classExpression = classExpressionsToProcess.Dequeue();

                // The quantified-restriction check comes before the has-value check, so an
                // expression that matched both would only be treated as quantified.
                if (classExpression is IOWLQuantifiedRestriction<IOWLPropertyRange> restriction)
                {
                    // Recorded before the property check, so restrictions over non-named property
                    // expressions are still kept, only without property annotations.
                    quantifiedRestrictions.Add(restriction);
                    // Annotations are read only for a named property; the branch taken depends on
                    // whether the restriction is an object or a data restriction.
                    if (restriction.PropertyExpression is IOWLProperty restrictionForProperty)
                        switch (restriction)
                        {
                            // Object restrictions send the property's annotations to the
                            // object-property list.
                            case IOWLObjectRestriction _:
                                // Duplicates across several restrictions on the same property are
                                // dropped by AddAnnotationIfNotExists.
                                AddAnnotationIfNotExists(AllAnnotationsFor(restrictionForProperty.Iri),
                                    parsedAnnotationsForObjectProperties);
                                // Leaves the switch; the queue loop then moves on to the next
                                // expression.
                                break;
                            // Data restrictions send the property's annotations to the
                            // data-property list.
                            case IOWLDataRestriction _:
                                    // Deduplicated in the same way as the object-property
                                    // annotations.
                                    AddAnnotationIfNotExists(AllAnnotationsFor(restrictionForProperty.Iri),
                                        parsedAnnotationsForDataProperties);
                                    // Restrictions that are neither object nor data restrictions
                                    // add no annotations.
                                    break;
                        }
                }
                else if (classExpression is IOWLHasValueRestriction<IOWLObject> hasValueRestrictionRestriction)
                {
                    // Skips a has-value restriction when one with an equal filler and the same
                    // property expression reference is already held.
                    if (!hasValueRestrictions.Any(hvr => hvr.Filler.Equals(hasValueRestrictionRestriction.Filler) &&
                                                         hvr.PropertyExpression == hasValueRestrictionRestriction.PropertyExpression))
                    {
                        // Only the first of such duplicates is kept, and only that one contributes
                        // property annotations.
                        hasValueRestrictions.Add(hasValueRestrictionRestriction);
                        // The same object/data annotation split as for quantified restrictions.
                        if (hasValueRestrictionRestriction.PropertyExpression is IOWLProperty restrictionForProperty)
                            switch (hasValueRestrictionRestriction)
                            {
                                // Object has-value restrictions feed the object-property
                                // annotation list.
                                case IOWLObjectRestriction _:
                                        // Deduplicated, as elsewhere, by subject, property and
                                        // value.
                                        AddAnnotationIfNotExists(AllAnnotationsFor(restrictionForProperty.Iri),
                                        parsedAnnotationsForObjectProperties);
                                    // Leaves the switch for this restriction.
                                    break;
                                // Data has-value restrictions feed the data-property annotation
                                // list.
                                case IOWLDataRestriction _:
                                        // Deduplicated in the same way.
                                        AddAnnotationIfNotExists(AllAnnotationsFor(restrictionForProperty.Iri),
                                            parsedAnnotationsForDataProperties);
                                    // Leaves the switch; other restriction kinds add no
                                    // annotations.
                                    break;
                            }
                    }
                }
                else if (classExpression is IOWLClass superClass)
                {
                    // Only named superclasses are recorded here; LinkParsedElements later resolves
                    // them to parsed results.
                    superClasses.Add(superClass);
                }
                else if (classExpression is IOWLObjectIntersectionOf intersection)
                {
                    // The operands are queued, not handled at once, so they pass through the same
                    // type checks as top-level superclass expressions.
                    foreach (var operand in intersection.Operands)
                    {
                        // An operand that is itself an intersection is expanded again when it is
                        // dequeued.
                        classExpressionsToProcess.Enqueue(operand);
                    }
                }
                else
                {
                    // Any other expression kind, such as a union or a complement, aborts parsing
                    // of the whole ontology.
                    throw new UnsupportedFeatureException(
                        $"Unsupported class expression encountered: <{classExpression}> of type <{classExpression.GetType()}>");
                }
            }

            // Each instance the reasoner returns becomes a parsed named individual that carries
            // its own deduplicated annotations.
            var individuals = Reasoner.GetInstances(owlClass, true).Select((ind) =>
            {
                // A fresh list for each individual, so annotations are never shared between
                // individuals.
                List<IParsedAnnotation> parsedAnnotationsForIndividual = new List<IParsedAnnotation>();
                // Gathers every annotation on the individual's IRI and drops exact duplicates.
                AddAnnotationIfNotExists(AllAnnotationsFor(ind.Iri), parsedAnnotationsForIndividual);
                // The individual, its annotations and the ontology are passed to
                // ParsedNamedIndividual.From.
                return ParsedNamedIndividual.From(ind, parsedAnnotationsForIndividual, Ontology);
            }).ToList();

            // Hands everything to the chosen constructor: the class-kind dispatcher for namespace
            // classes, or UnparsedExternalClass.Construct for external ones.
            return resultConstructor.Invoke(owlClass, superClasses, quantifiedRestrictions, hasValueRestrictions, individuals, parsedAnnotationsForClass, parsedAnnotationsForDataProperties,
                parsedAnnotationsForObjectProperties,
                Ontology, Reasoner);
        }



        /// <summary>
        /// Determine type of class and construct accordingly
        /// </summary>
        /// <param name="owlClass"></param>
        /// <param name="superClasses"></param>
        /// <param name="quantifiedRestrictions"></param>
        /// <param name="hasValueRestrictions"></param>
        /// <param name="individuals"></param>
        /// <param name="parsedAnnotationsForClass"></param>
        /// <param name="parsedAnnotationsForDataProperties"></param>
        /// <param name="parsedAnnotationsForObjectProperties"></param>
        /// <param name="immutableOntology"></param>
        /// <param name="basicKimLibReasoner"></param>
        /// <returns></returns>
        private IParsedClassResult DetermineClassResultKindAndConstruct(IOWLClass owlClass,
            ICollection<IOWLClass> superClasses,
            ICollection<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions,
            ICollection<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions,
            ICollection<IOWLNamedIndividualParseResult> individuals,
            ICollection<IParsedAnnotation> parsedAnnotationsForClass,
            ICollection<IParsedAnnotation> parsedAnnotationsForDataProperties,
            ICollection<IParsedAnnotation> parsedAnnotationsForObjectProperties,
            ImmutableOntology immutableOntology,
            BasicKimLibReasoner basicKimLibReasoner)
        {
            // The class kind is decided from the class, its quantified restrictions and the
            // instance's own Reasoner and Ontology. From passes those same two objects in as
            // parameters, so both uses refer to the same ontology.
            var parsedClassType = ParsedClassTypeHelper.DetermineParsedClassType(
                owlClass,
                Reasoner,
                Ontology,
                quantifiedRestrictions);

            // Each known kind is sent to its own Construct with identical arguments; only the
            // resulting type differs.
            switch (parsedClassType)
            {
                // Kind ParsedKimClass is built with ParsedKimClass.Construct.
                case ParsedClass.ParsedClassType.ParsedKimClass:
                    // All ten arguments are passed through unchanged.
                    return ParsedKimClass.Construct(owlClass, superClasses, quantifiedRestrictions,
                        hasValueRestrictions,
                        individuals, parsedAnnotationsForClass, parsedAnnotationsForDataProperties,
                        parsedAnnotationsForObjectProperties,
                        immutableOntology, basicKimLibReasoner);
                // Kind ParsedTemplateContainer is built with its own Construct.
                case ParsedClass.ParsedClassType.ParsedTemplateContainer:
                    // Same argument list as the other kinds.
                    return ParsedTemplateContainer.Construct(owlClass, superClasses, quantifiedRestrictions,
                        hasValueRestrictions,
                        individuals, parsedAnnotationsForClass, parsedAnnotationsForDataProperties,
                        parsedAnnotationsForObjectProperties,
                        immutableOntology, basicKimLibReasoner);
                // Kind ParsedTemplateInstance is built with its own Construct.
                case ParsedClass.ParsedClassType.ParsedTemplateInstance:
                    // Same argument list as the other kinds.
                    return ParsedTemplateInstance.Construct(owlClass, superClasses, quantifiedRestrictions,
                        hasValueRestrictions,
                        individuals, parsedAnnotationsForClass, parsedAnnotationsForDataProperties,
                        parsedAnnotationsForObjectProperties,
                        immutableOntology, basicKimLibReasoner);
                // Kind ParsedTemplateCategory is built with its own Construct.
                case ParsedClass.ParsedClassType.ParsedTemplateCategory:
                    // Same arguments, laid out one per line.
                    return ParsedTemplateCategory.Construct(
                        owlClass,
                        superClasses,
                        quantifiedRestrictions,
                        hasValueRestrictions,
                        individuals, parsedAnnotationsForClass, parsedAnnotationsForDataProperties,
                        parsedAnnotationsForObjectProperties, immutableOntology, basicKimLibReasoner);
                // A class the helper reports as None cannot be built, so parsing stops.
                case ParsedClass.ParsedClassType.None:
                    // The exception leaves through From and CreateParsedElements and aborts the
                    // constructor.
                    throw new ArgumentOutOfRangeException();
                // Any kind value not listed above is treated the same as None.
                default:
                    // Throws the same exception type as the None case.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Membership is checked by the dictionary key, so it depends on how IOWLClass defines
        /// equality.
        /// </summary>
        private bool AlreadyParsed(IOWLClass owlClass)
        {
            // True for both fully parsed classes and external placeholders.
            return parsedClasses.ContainsKey(owlClass);
        }

        /// <summary>
        /// A class counts as external when its IRI starts with none of the considered namespaces.
        /// The comparison is ordinal and case-sensitive; for example, an IRI that begins with the
        /// KNXv2Core namespace is internal.
        /// </summary>
        private bool IsOwlExternalClass(IOWLClass owlClass)
        {
            // Any returns false on an empty prefix list, so with no prefixes every class would be
            // external.
            return !PrefixesToConsider.Any((prefix) => owlClass.Iri.IriString.StartsWith(prefix, StringComparison.Ordinal));
        }

        /// <summary>
        /// Turns the named superclasses recorded by From into two-way parsed links. Only results
        /// that are ParsedClass take part, whether as the subclass or as the superclass.
        /// </summary>
        private void LinkParsedElements()
        {
            // Enumerates the shared dictionary without changing it; only the parsed objects
            // themselves are changed.
            foreach (var pair in ParsedClasses)
            {
                // Non-ParsedClass results are skipped as subclasses here and as superclasses in
                // the check below.
                if (pair.Value is not ParsedClass parsedClass)
                {
                    // Moves on to the next dictionary entry.
                    continue;
                }

                // Iterates over the superclasses gathered from this class's direct subclass-of
                // axioms.
                foreach (var sc in parsedClass.SuperClasses)
                {
                    // Skips a superclass that was never stored (not reached from any root), one
                    // that is not a ParsedClass, a self-reference, and one that already has this
                    // class among its parsed superclasses. The last check means that if A and B
                    // are each declared superclass of the other, only the pair handled first is
                    // linked.
                    if (!ParsedClasses.TryGetValue(sc, out var superClassPcr) ||
                        superClassPcr is not ParsedClass superClassPc ||
                        superClassPc == pair.Value ||
                        superClassPc.ParsedSuperClasses(false).Contains(pair.Value))
                    {
                        // A skipped superclass gets no link in either direction.
                        continue;
                    }

                    // The link is written on both sides so that navigation works in both
                    // directions.
                    pair.Value.AddParsedSuperClass(superClassPc);
                    // Paired with the previous line; updating only one side would leave the
                    // hierarchy inconsistent.
                    superClassPc.AddParsedSubClass(pair.Value);
                }

            }
        }

        /// <summary>
        /// Checks each stored result's object and data restrictions and throws on the first problem
        /// found, so later problems are not reported in the same run.
        /// </summary>
        private void Validate()
        {
            // Covers every stored result, external placeholders included.
            foreach (var kvp in parsedClasses.Values)
            {
                // Object restrictions on this class; each is checked against any super-property
                // restrictions on the same class.
                var objectProperties = kvp.ParsedObjectRestrictions();
                foreach (var op in objectProperties)
                {
                    // Super-properties validation:
                    // Range class of object property must be within constraint of any defined super-property
                    var superProperties = Reasoner.GetSuperObjectProperties(op.ForPropertyExpression).ToList();
                    // Properties without super-properties skip the type and cardinality checks but
                    // still get value validation.
                    if (superProperties.Any())
                    {
                        // Compares only with restrictions on this same class whose property is one
                        // of the reasoner's super-properties of the current one.
                        foreach (var superProp in objectProperties.Where(por => superProperties.Contains(por.ForPropertyExpression)).ToList())
                        {
                            // Throws when the sub-property's type combination cannot be a subset
                            // of the super-property's, as decided by IsSubsetPossible with the
                            // reasoner.
                            if (!op.TypeConstraint.LogicalCombinationOf.IsSubsetPossible(superProp.TypeConstraint.LogicalCombinationOf, Reasoner))
                            {
                                // The message names the class, both properties and both type
                                // combinations.
                                throw new UnusableKimException(
                                    $"The property {op.ForPropertyExpression} on class {kvp.ClassIri} " +
                                    $"has a type ({op.TypeConstraint.LogicalCombinationOf}) that is inconsistent with the type " +
                                    $"({superProp.TypeConstraint.LogicalCombinationOf}) on one of its super properties: {superProp.ForPropertyExpression}."
                                    );
                            }

                            // Runs only after the type check has passed for this super-property
                            // pairing.
                            ValidateSuperPropertyCardinalityConstraintsTargetingTemplates(op, superProp);
                        }
                    }

                    // Value validation:
                    ValidateValueConsistencyForTemplates(op);
                }

                // Data restrictions get only value validation; no super-property check is applied
                // to them.
                var dataProperties = kvp.ParsedDataRestrictions();
                // Each data restriction goes through the DataProperty overload.
                foreach (var dp in dataProperties)
                {
                    // Value validation:
                    ValidateValueConsistencyForTemplates(dp);
                }
            }

        }

        /// <summary>
        /// Subroutine: validate value consistency for template constraints.
        /// For template constraints, validation checks the types of named individuals provided as bindings across the relevant property.
        /// </summary>
        /// <param name="objectProperty">Object Property to check</param>
        /// <exception cref="ValueInconsistencyException">If the object property is found to be inconsistent with imposed constraints</exception>
        private void ValidateValueConsistencyForTemplates(ObjectProperty objectProperty)
        {
            // Each has-value binding must be a parsed named individual; any other kind throws
            // NotImplementedException, which stops validation.
            foreach (var hasValueRestriction in objectProperty.ValueConstraint.ParsedHasValueRestrictions)
            {
                // The binding kind decides whether validation can go on for this value.
                IOWLNamedIndividual namedIndividual = hasValueRestriction switch
                {
                    IParsedNamedIndividual individual => individual.Individual,
                    _ => throw new NotImplementedException()
                };
                // Types come from the reasoner, so inferred types count as well as asserted ones
                // when the constraint is checked.
                var namedIndividualTypes = Reasoner.GetTypesForNamedIndividual(namedIndividual, false);

                // Throws when the individual's types do not satisfy the property's type
                // constraint.
                if (!objectProperty.TypeConstraint.SatisfiesConstraint(namedIndividualTypes))
                {
                    // The message names the property and the value's IRI.
                    throw new ValueInconsistencyException(
                        $"Value of {objectProperty.PropertyName} is found to be inconsistent with type constraints. Value {namedIndividual.Iri} does not satisfy type constraints.");
                }
            }

            // check templated constraints
            foreach (var templatedConstraint in objectProperty.ParsedAnonymousTemplateInstances.PropertyValueConstraints)
            {
                // The anonymous template's class must already be a stored result; otherwise there
                // is nothing to check its bindings against, so an exception is thrown.
                if (!ParsedClasses.TryGetValue(templatedConstraint.OwlClass, out var foundParsedClass))
                {
                    // Reported as a value inconsistency, naming the property and the class.
                    throw new ValueInconsistencyException(
                        $"Parsing a property with a range for a class that has not been parsed itself. " +
                        $"Property: {objectProperty.PropertyName}, Class: {templatedConstraint.OwlClass}.");
                }

                // check data properties
                foreach (var nextDataPropertyWithConstraint in templatedConstraint.DataPropertiesWithConstraint)
                {
                    // find data property that matching what is in the constraints
                    var foundDataProperty =
                        foundParsedClass.ParsedDataRestrictions().FirstOrDefault(pdr =>
                            pdr.ForPropertyExpression.Equals(nextDataPropertyWithConstraint.Key));
                    
                    // found data property in constraints is inconsistent
                    if (foundDataProperty is not null)
                    {
                        // Only literal bindings contribute datatypes; other kinds of binding are
                        // dropped by OfType before the check.
                        var namedIndividualTypes = nextDataPropertyWithConstraint.Value.ParsedHasValueRestrictions
                            .OfType<IParsedLiteral>().Select((phvr) => phvr.Literal.Datatype);
                        // A constrained property that the template class does not restrict is
                        // skipped without error; only matched properties are checked.
                        if (!foundDataProperty.TypeConstraint.SatisfiesConstraint(namedIndividualTypes))
                        {
                            // The message names the outer object property, not the inner data
                            // property.
                            throw new ValueInconsistencyException(
                                $"Value of {objectProperty.ForPropertyExpression.Iri} is found to be inconsistent with type constraints.");
                        }
                    }
                }

                // check object properties
                foreach (var nextObjectPropertyWithConstraint in templatedConstraint.ObjectPropertiesWithConstraint)
                {
                    // find object property that matching what is in the constraints
                    var foundDataProperty =
                        foundParsedClass.ParsedObjectRestrictions().FirstOrDefault(pdr =>
                            pdr.ForPropertyExpression.Equals(nextObjectPropertyWithConstraint.Key));

                    // found object property in constraints is inconsistent
                    if (foundDataProperty is not null)
                    {
                        // Individual bindings contribute all their reasoner-inferred types,
                        // combined into one sequence, before the constraint check.
                        var namedIndividualTypes = nextObjectPropertyWithConstraint.Value.ParsedHasValueRestrictions
                            .OfType<IndividualAsIri>().SelectMany((phvr) => Reasoner.GetTypesForNamedIndividual(phvr.Individual, false));
                        // As with data properties, the check runs only when the template class
                        // restricts the same property.
                        if (!foundDataProperty.TypeConstraint.SatisfiesConstraint(namedIndividualTypes))
                        {
                            // The message names the outer object property.
                            throw new ValueInconsistencyException(
                                $"Value of {objectProperty.ForPropertyExpression.Iri} is found to be inconsistent with type constraints.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Subroutine: validate value consistency for template constraints.
        /// For template constraints, validation checks the types of named individuals provided as bindings across the relevant property.
        /// </summary>
        /// <param name="dataProperty">Data Property to check</param>
        /// <exception cref="ValueInconsistencyException">If the data property is found to be inconsistent with imposed constraints</exception>
        private void ValidateValueConsistencyForTemplates(DataProperty dataProperty)
        {
            // Each has-value binding must be a parsed literal; any other kind throws
            // NotImplementedException.
            foreach (var hasValueRestriction in dataProperty.ValueConstraint.ParsedHasValueRestrictions)
            {
                // The literal supplies the datatype that is checked against the property's type
                // constraint.
                IOWLLiteral literal = hasValueRestriction switch
                {
                    IParsedLiteral literalValue => literalValue.Literal,
                    _ => throw new NotImplementedException()
                };

                // The literal's single datatype is wrapped in a one-item list to fit the
                // constraint check; for example, a value typed xsd:string fails a constraint that
                // allows only xsd:integer.
                if (!dataProperty.TypeConstraint.SatisfiesConstraint(new List<IOWLDatatype>() { literal.Datatype }))
                {
                    // The message names the property, the literal value and its datatype IRI.
                    throw new ValueInconsistencyException(
                        $"Value of {dataProperty.ForPropertyExpression.Iri} is found to be inconsistent with type constraints. Value {literal.Value} of type {literal.Datatype.Iri} does not satisfy type constraints.");
                }
            }
        }

        /// <summary>
        /// Subroutine: validate that sub-properties comply with super-properties.
        /// </summary>
        /// <param name="property">Original object property to check</param>
        /// <param name="superProperty">Super property to check against</param>
        /// <exception cref="UnusableKimException">If value constraints are found to be incompatible for type of template</exception>
        private void ValidateSuperPropertyCardinalityConstraintsTargetingTemplates(
            ObjectProperty property, ObjectProperty superProperty)
        {
            // Checks each constrained combination on the super-property separately.
            foreach (var cardConstr in superProperty.CardinalityConstraints.ConstrainedCombinations)
            {
                // Only combinations made up entirely of templates are checked; other combinations
                // are ignored here.
                if (cardConstr.ContainsOnlyTemplates(Reasoner, Ontology))
                {
                    // Only the lower bound matters; a combination whose minimum is zero needs
                    // nothing from the sub-property.
                    var minBound = superProperty.CardinalityConstraints.GetBounds(cardConstr).lowerBound;
                    // Combinations with a minimum above zero go on to the template count below.
                    if (minBound > 0)
                    {
                        // Counts the sub-property's linked templates that have an OnlyIf or Trap
                        // requirement and whose combination could be a subset of this combination.
                        int successCount = property.LinkedTemplates.Where((linkedTemplate) => linkedTemplate.Requirement == ParsedOwlModel.Properties.ObjectProperty.LinkedTemplate.LinkedTemplateRequirement.OnlyIf ||
                        linkedTemplate.Requirement == ParsedOwlModel.Properties.ObjectProperty.LinkedTemplate.LinkedTemplateRequirement.Trap).Sum((linkedTemplate) =>
                        {
                            // Each compatible template adds one; for example, two such templates
                            // with one compatible give a count of 1.
                            return linkedTemplate.LogicalCombinationOf.IsSubsetPossible(cardConstr, Reasoner) ? 1 : 0;
                        });

                        // With a minimum of 2 and a count of 1, the combination is unsatisfied and
                        // parsing fails.
                        if (successCount < minBound)
                        {
                            // The message reports the combination, its lower bound and the count
                            // reached.
                            throw new UnusableKimException($"The cardinalityConstraint on combination {cardConstr} has not been satisfied." +
                                $"{Environment.NewLine}Lower bound = {minBound}, number of successful satisfactions = {successCount}.");
                        }
                    }
                }
            }
        }
    }
}
