/*
 * Turns the RDF statements that describe OWL anonymous class expressions and property restrictions
 * into expression objects, stored in AnonymousClassExpressions keyed by the RDF node that denotes
 * each one. Parse scans subjects typed owl:Class, rdfs:Datatype and owl:Restriction. Class and
 * datatype subjects go through the intersection, union and one-of parsers; restriction subjects
 * are first resolved through their owl:onProperty value against declared object and data
 * properties, then the restriction parsers are tried in turn. All parsers read declarations, RDF
 * lists and already built expressions through a shared ParserContext, so a nested expression can
 * only be built once its members are in the dictionary. That dependency is why Parse repeats its
 * scan.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Vocabularies;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;
using Predefined = Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.OWL2Reasoner.Parsing
{
    internal partial class OWLAnonymousClassExpressionParsers
    {

        /// <summary>
        /// Bundles the inputs of one Parse call so the nested parser classes can reach statements,
        /// lists, declarations and the shared result dictionary through one argument.
        /// </summary>
        private class ParserContext
        {
            public ParserContext(IndexedStatements statements, RDFLists lists, OWLDeclarations declarations, ConcurrentDictionary<IRDFIdentifier, IOWLAnonymousClassExpression> anonymousClassExpressions)
            {
                Statements = statements;
                Lists = lists;
                Declarations = declarations;
                AnonymousClassExpressions = anonymousClassExpressions;
            }

            public IndexedStatements Statements { get; }
            public RDFLists Lists { get; }
            public OWLDeclarations Declarations { get; }
            public ConcurrentDictionary<IRDFIdentifier, IOWLAnonymousClassExpression> AnonymousClassExpressions { get; set; }
        }

        /// <summary>
        /// Predicates are held as Iri values and objects as RDFUri nodes, matching the predicate
        /// and object arguments that ApplyWithPredicateObject takes in Parse.
        /// </summary>
        private static readonly Iri RDFType = Predefined.Iri<RDF>(RDF.type);
        private static readonly RDFUri OWLClass = RDFUri.GetOrCreate(Predefined.Iri<OWL2>(OWL2.Class));
        private static readonly RDFUri OWLRestriction = RDFUri.GetOrCreate(Predefined.Iri<OWL2>(OWL2.Restriction));
        private static readonly RDFUri RDFSDatatype = RDFUri.GetOrCreate(Predefined.Iri<RDFS>(RDFS.Datatype));
        private static readonly Iri OWLOnProperty = Predefined.Iri<OWL2>(OWL2.onProperty);

        /// <summary>
        /// Parser lists are built once per instance; their array order decides which parser wins,
        /// because callers stop at the first success through Any.
        /// </summary>
        public OWLAnonymousClassExpressionParsers()
        {
            AnonymousClassExpressions = new ConcurrentDictionary<IRDFIdentifier, IOWLAnonymousClassExpression>();
            AnonymousClassExpressionParsers = CreateAnonymousClassExpressionParsers();
            RestrictionParsers = CreateRestrictionParsers();
        }

        /// <summary>
        /// Results of every Parse call on this instance, keyed by the blank node or URI of the
        /// expression. TryAdd is used throughout, so the first expression stored for a key is kept
        /// and later ones are dropped.
        /// </summary>
        public ConcurrentDictionary<IRDFIdentifier, IOWLAnonymousClassExpression> AnonymousClassExpressions { get; }

        private IEnumerable<IAnonymousClassExpressionParser> AnonymousClassExpressionParsers { get; }
        private IEnumerable<IRestrictionParser> RestrictionParsers { get; }

        /// <summary>
        /// Expects declarations to be complete, since named classes, properties, individuals and
        /// datatypes are only looked up and never created here.
        /// </summary>
        public void Parse(IndexedStatements statements, RDFLists lists, OWLDeclarations declarations)
        {
            ParserContext context = new ParserContext(statements, lists, declarations, AnonymousClassExpressions);

            // A pass can fail on a subject whose list members or filler are themselves anonymous
            // expressions not yet in the dictionary, so passes repeat. Scanning stops after the
            // first pass that leaves statements.Count no lower than it was at the start of that
            // pass.
            int initial;
            do
            {
                initial = statements.Count;
                statements.ApplyWithPredicateObject(RDFType, OWLClass, subj =>
                {
                    return ParseAnonymousClassExpression(context, subj);
                });
                // Datatype subjects go through the same list parsers as classes, which is how a
                // data one-of such as a literal enumeration reaches the dictionary.
                statements.ApplyWithPredicateObject(RDFType, RDFSDatatype, subj =>
                {
                    return ParseAnonymousClassExpression(context, subj);
                });
                // Restrictions are tried last in each pass, so a restriction whose filler is a
                // list expression typed in the same pass can already find that expression.
                statements.ApplyWithPredicateObject(RDFType, OWLRestriction, subj =>
                {
                    return ParseRestriction(context, subj);
                });
            } while (statements.Count < initial);
        }

        /// <summary>
        /// Boolean parsers come before OneOf; a subject that carries more than one of these
        /// predicates gets the expression of the first parser that succeeds.
        /// </summary>
        private static IEnumerable<IAnonymousClassExpressionParser> CreateAnonymousClassExpressionParsers()
        {
            return
                new IAnonymousClassExpressionParser[]
                {
                    new IntersectionOf(),
                    new UnionOf(),
                    new OneOf(),
                };
        }

        /// <summary>
        /// Order matters when one restriction node carries several value predicates: the first
        /// parser that yields a restriction claims the node.
        /// </summary>
        private static IEnumerable<IRestrictionParser> CreateRestrictionParsers()
        {
            return
                new IRestrictionParser[]
                {
                    new HasValue(),
                    new ExactCardinality(),
                    new MinCardinality(),
                    new MaxCardinality(),
                    new AllValuesFrom(),
                    new SomeValuesFrom(),
                };

        }

        /// <summary>
        /// Tries each list parser on the subject's values for that parser's predicate and reports
        /// true as soon as one of them builds an expression. The true result does not depend on
        /// whether TryAdd stored the expression or found the key already taken.
        /// </summary>
        private bool ParseAnonymousClassExpression(ParserContext context, IRDFIdentifier identifier)
        {
            return AnonymousClassExpressionParsers.Any(parser =>
            {
                return context.Statements.ApplyWithSubjectPredicate(identifier, parser.SetPredicate, mainNode =>
                {
                    // The value of owl:intersectionOf, owl:unionOf or owl:oneOf must be the head
                    // node of an RDF list; a literal value is rejected.
                    if (!(mainNode is IRDFIdentifier mainIdentifier))
                    {
                        return false;
                    }

                    // A null result means the list could not be read or a member is not resolvable
                    // yet; returning false lets a later pass retry.
                    IOWLAnonymousClassExpression expression = parser.Parse(context, identifier, mainIdentifier);
                    if (expression == null)
                    {
                        return false;
                    }

                    context.AnonymousClassExpressions.TryAdd(identifier, expression);
                    return true;
                });
            });
        }

        /// <summary>
        /// A restriction node with no owl:onProperty statement, or whose property values all fail,
        /// yields false and stays unparsed for this pass.
        /// </summary>
        private bool ParseRestriction(ParserContext context, IRDFIdentifier restriction)
        {
            return context.Statements.ApplyWithSubjectPredicate(restriction, OWLOnProperty, targetProperty =>
            {
                return ParseRestriction(context, restriction, targetProperty);
            });
        }

        /// <summary>
        /// Only a URI property declared in the declarations is usable. Object properties are
        /// checked first, so a URI declared as both object and data property is parsed as an object
        /// restriction.
        /// </summary>
        private bool ParseRestriction(ParserContext context, IRDFIdentifier restriction, IRDFNode targetProperty)
        {
            if (targetProperty is RDFUri uri)
            {
                if (context.Declarations.OWLObjectProperties.TryGetValue(uri.Iri, out IOWLObjectProperty objectproperty))
                {
                    // Parsers are tried in the order set by CreateRestrictionParsers, and the
                    // first success ends the search.
                    return RestrictionParsers.Any(parser => TryParse(context, parser, restriction, objectproperty) );
                }
                else if (context.Declarations.OWLDataProperties.TryGetValue(uri.Iri, out IOWLDataProperty dataProperty))
                {
                    return RestrictionParsers.Any(parser => TryParse(context, parser, restriction, dataProperty));
                }
            }

            // Reached for blank or literal property values and for URIs declared as neither object
            // nor data property.
            return false;
        }

        /// <summary>
        /// Feeds every value of the parser's own predicate on the restriction node, for example
        /// owl:hasValue for HasValue, to the object-property overload.
        /// </summary>
        private bool TryParse(ParserContext context, IRestrictionParser parser, IRDFIdentifier restriction, IOWLObjectProperty property)
        {
            return context.Statements.ApplyWithSubjectPredicate(restriction, parser.RestrictionPredicate, value =>
            {
                return TryParse(context, parser, restriction, property, value);
            });
        }

        private bool TryParse(ParserContext context, IRestrictionParser parser, IRDFIdentifier restriction, IOWLDataProperty property)
        {
            return context.Statements.ApplyWithSubjectPredicate(restriction, parser.RestrictionPredicate, value =>
            {
                return TryParse(context, parser, restriction, property, value);
                
            });
        }

        /// <summary>
        /// Unlike ParseAnonymousClassExpression, this returns false when the identifier already has
        /// an entry, because the TryAdd result is returned directly.
        /// </summary>
        private bool TryParse(ParserContext context, IRestrictionParser parser, IRDFIdentifier identifier, IOWLObjectProperty property, IRDFNode value)
        {
            IOWLRestriction restriction = parser.Parse(context, identifier, property, value);
            return restriction == null ? false : AnonymousClassExpressions.TryAdd(identifier, restriction);
        }

        private bool TryParse(ParserContext context, IRestrictionParser parser, IRDFIdentifier identifier, IOWLDataProperty property, IRDFNode value)
        {
            IOWLRestriction restriction = parser.Parse(context, identifier, property, value);
            return restriction == null ? false : AnonymousClassExpressions.TryAdd(identifier, restriction);
        }

        /// <summary>
        /// The second Parse argument receives the subject node that will key the result; the third
        /// is the list head found under SetPredicate.
        /// </summary>
        private interface IAnonymousClassExpressionParser
        {
            Iri SetPredicate { get; }

            IOWLAnonymousClassExpression Parse(ParserContext context, IRDFIdentifier oneOfClassExpression, IRDFIdentifier mainNode);
        }

        /// <summary>
        /// Builds an object one-of when the list holds any URI or blank node, otherwise a data
        /// one-of when it holds any literal.
        /// </summary>
        private abstract class ListValuedOneOfClassExpressionParser : IOneOfClassExpressionParser, IAnonymousClassExpressionParser
        {
            public Iri SetPredicate { get; }

            protected abstract IOWLOneOfClassExpression CreateOneOfClassExpression(IReadOnlyCollection<IOWLNamedIndividual> individuals);
            protected abstract IOWLOneOfClassExpression CreateDataOneOfClassExpression(IReadOnlyCollection<IOWLLiteral> literals);

            protected ListValuedOneOfClassExpressionParser(Iri setPredicate)
            {
                SetPredicate = setPredicate;
            }

            public IOWLAnonymousClassExpression Parse(ParserContext context, IRDFIdentifier identifier, IRDFIdentifier mainNode)
            {
                // GetList returns false when mainNode does not head a list that RDFLists can read,
                // and the subject is then left for other parsers or passes.
                if (!context.Lists.GetList(mainNode, out IEnumerable<IRDFNode> nodes))
                {
                    return null;
                }

                // Materialised once because the node sequence is enumerated several times below.
                nodes = nodes.ToList();
                // Presence of a single identifier decides the object branch. Literals in a mixed
                // list are then dropped and not turned into a data one-of.
                if (nodes.OfType<IRDFIdentifier>().Any())
                {
                    List<IOWLNamedIndividual> individuals =
                        nodes
                        .Select(rdfNode =>
                        {
                            // Blank nodes and URIs that are not declared named individuals map to
                            // null, which OfType then removes. For example, with a list (ex:a,
                            // ex:b) where only ex:a is declared, the result holds just ex:a.
                            if (!(rdfNode is RDFUri uri)
                                || !context.Declarations.OWLNamedIndividuals.TryGetValue(uri.Iri, out IOWLNamedIndividual individual))
                            {
                                return default;
                            }
                            return individual;
                        })
                        .OfType<IOWLNamedIndividual>()
                        .ToList();
                    // The individuals list can be empty when no member is a declared individual,
                    // and an object one-of with no members is still returned.
                    return CreateOneOfClassExpression(individuals);
                }

                else if (nodes.OfType<RDFLiteral>().Any())
                {
                    // Only literal nodes are kept; each RDFLiteral is passed on as an IOWLLiteral.
                    return CreateDataOneOfClassExpression(nodes.OfType<RDFLiteral>().ToList());
                }

                // Reached for an empty list, where neither branch applies.
                return null;
            }
        }

        /// <summary>
        /// Builds an intersection or union from a list whose members must all resolve to class
        /// expressions; a single unresolved member makes the whole list fail.
        /// </summary>
        private abstract class ListValuedBooleanClassExpressionParser : IBooleanClassExpressionParser, IAnonymousClassExpressionParser
        {
            public Iri SetPredicate { get; }

            protected abstract IOWLBooleanClassExpression CreateBooleanClassExpression(IReadOnlyCollection<IOWLClassExpression> expressions);

            protected ListValuedBooleanClassExpressionParser(Iri setPredicate)
            {
                SetPredicate = setPredicate;
            }

            public IOWLAnonymousClassExpression Parse(ParserContext context, IRDFIdentifier identifier, IRDFIdentifier mainNode)
            {
                if (!context.Lists.GetList(mainNode, out IEnumerable<IRDFNode> nodes))
                {
                    return null;
                }

                // Operands keep list order. An empty list adds nothing here and produces an
                // expression with no operands.
                List<IOWLClassExpression> classExpressions = new List<IOWLClassExpression>();
                foreach (IRDFNode rdfNode in nodes)
                {
                    // A literal member makes the list unusable as a class operand list, so the
                    // whole expression is rejected.
                    if (!(rdfNode is IRDFIdentifier rdfIdentifier))
                    {
                        return null;
                    }

                    // Declared named classes are tried before the anonymous dictionary. A blank
                    // node, or a URI not declared as a class, must already have been parsed as an
                    // anonymous expression.
                    if (rdfIdentifier is RDFUri uri
                        && context.Declarations.OWLClasses.TryGetValue(uri.Iri, out IOWLClass @class))
                    {
                        classExpressions.Add(@class);
                    }
                    else if (context.AnonymousClassExpressions.TryGetValue(rdfIdentifier, out IOWLAnonymousClassExpression accval))
                    {
                        classExpressions.Add(accval);
                    }
                    else
                    {
                        // An operand that is not resolvable yet fails the whole list; a later pass
                        // of Parse can succeed once that operand has been added.
                        return null;
                    }
                }

                // Example: intersectionOf (ex:A, _:b1), with ex:A declared and _:b1 already parsed
                // as a union, gives an object intersection of ex:A and that union.
                return CreateBooleanClassExpression(classExpressions);
            }
        }

        /// <summary>
        /// Both boolean subclasses build object-level expressions, including for subjects typed
        /// rdfs:Datatype.
        /// </summary>
        private class IntersectionOf : ListValuedBooleanClassExpressionParser
        {
            public IntersectionOf()
                :base(Predefined.Iri<OWL2>(OWL2.intersectionOf))
            {
            }

            protected sealed override IOWLBooleanClassExpression CreateBooleanClassExpression(IReadOnlyCollection<IOWLClassExpression> expressions)
            {
                return new OWLObjectIntersectionOf(expressions);
            }
        }

        private class UnionOf : ListValuedBooleanClassExpressionParser
        {
            public UnionOf()
                : base(Predefined.Iri<OWL2>(OWL2.unionOf))
            {
            }

            protected sealed override IOWLBooleanClassExpression CreateBooleanClassExpression(IReadOnlyCollection<IOWLClassExpression> expressions)
            {
                return new OWLObjectUnionOf(expressions);
            }
        }

        /// <summary>
        /// One-of parser whose data or object result depends on the node kinds found in the list.
        /// </summary>
        private class OneOf : ListValuedOneOfClassExpressionParser
        {
            public OneOf()
                : base(Predefined.Iri<OWL2>(OWL2.oneOf))
            {
            }

            protected override IOWLOneOfClassExpression CreateOneOfClassExpression(IReadOnlyCollection<IOWLNamedIndividual> namedIndividuals)
            {
                return new OWLObjectOneOf(namedIndividuals);
            }

            protected override IOWLOneOfClassExpression CreateDataOneOfClassExpression(IReadOnlyCollection<IOWLLiteral> literals)
            {
                return new OWLDataOneOf(literals);
            }
        }

        /// <summary>
        /// Each restriction parser owns one predicate, RestrictionPredicate, whose values on the
        /// restriction node are passed to Parse. It returns null when the value or its filler
        /// cannot be resolved.
        /// </summary>
        private interface IRestrictionParser
        {
            Iri RestrictionPredicate { get; }

            IOWLRestriction Parse(ParserContext context, IRDFIdentifier restriction, IOWLObjectProperty property, IRDFNode value);

            IOWLRestriction Parse(ParserContext context, IRDFIdentifier restriction, IOWLDataProperty property, IRDFNode value);
        }

        private abstract class RestrictionParserBase : IRestrictionParser
        {
            public Iri RestrictionPredicate { get; }

            protected RestrictionParserBase(Iri uri)
            {
                RestrictionPredicate = uri;
            }

            public abstract IOWLRestriction Parse(ParserContext context, IRDFIdentifier restriction, IOWLObjectProperty property, IRDFNode value);

            public abstract IOWLRestriction Parse(ParserContext context, IRDFIdentifier restriction, IOWLDataProperty property, IRDFNode value);

        }

        /// <summary>
        /// owl:hasValue: an individual for object properties, a literal for data properties.
        /// </summary>
        private class HasValue : RestrictionParserBase
        {
            public HasValue()
                : base(Predefined.Iri<OWL2>(OWL2.hasValue))
            {
            }

            public sealed override IOWLRestriction Parse(ParserContext context, IRDFIdentifier restriction, IOWLObjectProperty property, IRDFNode value)
            {
                // The value must be a URI declared as a named individual; blank individuals are
                // rejected.
                if (value is RDFUri uri
                    && context.Declarations.OWLNamedIndividuals.TryGetValue(uri.Iri, out IOWLNamedIndividual individual))
                {
                    return new OWLObjectHasValue(property, individual);
                }

                return null;
            }

            public sealed override IOWLRestriction Parse(ParserContext context, IRDFIdentifier restriction, IOWLDataProperty property, IRDFNode value)
            {
                // The literal is used as the restriction value without further checks on its type.
                if (value is RDFLiteral literal)
                {
                    return new OWLDataHasValue(property, literal);
                }

                return null;
            }
        }

        /// <summary>
        /// Parses the qualified forms: the restriction value gives the count and the filler is read
        /// from a separate owl:onClass or owl:onDataRange statement on the same node.
        /// </summary>
        private abstract class CardinalityRestrictionParserBase : RestrictionParserBase
        {
            protected CardinalityRestrictionParserBase(Iri uri)
                : base(uri)
            { }

            public sealed override IOWLRestriction Parse(ParserContext context, IRDFIdentifier identifier, IOWLObjectProperty property, IRDFNode value)
            {
                // The literal text must parse as a uint, so "3" gives 3 while "-1", "2.5" and
                // values above 4294967295 fail, returning null.
                if (!(value is RDFLiteral literal) || !uint.TryParse(literal.Value, out uint cardinality))
                {
                    return null;
                }

                // Set inside the callback; it stays null when there is no owl:onClass statement or
                // none resolves, and the caller then tries the next parser.
                IOWLRestriction restriction = null;
                // The boolean result of ApplyWithSubjectPredicate is ignored; only the captured
                // restriction decides the outcome.
                context.Statements.ApplyWithSubjectPredicate(identifier, Predefined.Iri<OWL2>(OWL2.onClass), classExpressionNode =>
                {
                    // A named filler must be a declared class. An anonymous filler must be a blank
                    // node already in the dictionary, so a URI naming an anonymous expression is
                    // not accepted here.
                    if (classExpressionNode is RDFUri uri && context.Declarations.OWLClasses.TryGetValue(uri.Iri, out IOWLClass @class))
                    {
                        restriction = CreateObjectRestriction(property, cardinality, @class);
                        return true;
                    }
                    else if (classExpressionNode is RDFBlank blank && context.AnonymousClassExpressions.TryGetValue(blank, out IOWLAnonymousClassExpression anonymousClassExpression))
                    {
                        restriction = CreateObjectRestriction(property, cardinality, anonymousClassExpression);
                        return true;
                    }
                    return false;
                });

                // If more than one owl:onClass value reaches a matching branch, the last one
                // assigned is the one returned.
                return restriction;
            }

            public sealed override IOWLRestriction Parse(ParserContext context, IRDFIdentifier identifier, IOWLDataProperty property, IRDFNode value)
            {
                if (!(value is RDFLiteral literal) || !uint.TryParse(literal.Value, out uint cardinality))
                {
                    return null;
                }

                IOWLRestriction restriction = null;
                // Data fillers are taken only from owl:onDataRange URIs declared as datatypes;
                // anonymous data ranges from the dictionary are not consulted.
                context.Statements.ApplyWithSubjectPredicate(identifier, Predefined.Iri<OWL2>(OWL2.onDataRange), dataRangeNode =>
                {
                    if (dataRangeNode is RDFUri uri && context.Declarations.OWLDatatypes.TryGetValue(uri.Iri, out IOWLDatatype datatype))
                    {
                        restriction = CreateDataRestriction(property, cardinality, datatype);
                        return true;
                    }

                    return false;
                });

                return restriction;
            }

            private protected abstract IOWLRestriction CreateObjectRestriction(IOWLObjectProperty property, uint cardinality, IOWLClassExpression filler);
            private protected abstract IOWLRestriction CreateDataRestriction(IOWLDataProperty property, uint cardinality, IOWLDataRange filler);
        }

        /// <summary>
        /// owl:qualifiedCardinality, producing exact-count restrictions.
        /// </summary>
        private class ExactCardinality : CardinalityRestrictionParserBase
        {
            public ExactCardinality()
                : base(Predefined.Iri<OWL2>(OWL2.qualifiedCardinality))
            { }

            private protected sealed override IOWLRestriction CreateObjectRestriction(IOWLObjectProperty property, uint cardinality, IOWLClassExpression filler)
            {
                return new OWLObjectExactCardinality(property, cardinality, filler);
            }

            private protected sealed override IOWLRestriction CreateDataRestriction(IOWLDataProperty property, uint cardinality, IOWLDataRange filler)
            {
                return new OWLDataExactCardinality(property, cardinality, filler);
            }
        }

        /// <summary>
        /// owl:minQualifiedCardinality, producing lower-bound restrictions.
        /// </summary>
        private class MinCardinality : CardinalityRestrictionParserBase
        {
            public MinCardinality()
                : base(Predefined.Iri<OWL2>(OWL2.minQualifiedCardinality))
            { }

            private protected override IOWLRestriction CreateObjectRestriction(IOWLObjectProperty property, uint cardinality, IOWLClassExpression filler)
            {
                return new OWLObjectMinCardinality(property, cardinality, filler);
            }

            private protected override IOWLRestriction CreateDataRestriction(IOWLDataProperty property, uint cardinality, IOWLDataRange filler)
            {
                return new OWLDataMinCardinality(property, cardinality, filler);
            }
        }

        /// <summary>
        /// owl:maxQualifiedCardinality, producing upper-bound restrictions.
        /// </summary>
        private class MaxCardinality : CardinalityRestrictionParserBase
        {
            public MaxCardinality()
                : base(Predefined.Iri<OWL2>(OWL2.maxQualifiedCardinality))
            { }

            private protected override IOWLRestriction CreateObjectRestriction(IOWLObjectProperty property, uint cardinality, IOWLClassExpression filler)
            {
                return new OWLObjectMaxCardinality(property, cardinality, filler);
            }

            private protected override IOWLRestriction CreateDataRestriction(IOWLDataProperty property, uint cardinality, IOWLDataRange filler)
            {
                return new OWLDataMaxCardinality(property, cardinality, filler);
            }
        }

        /// <summary>
        /// Shared parsing for restrictions whose value is the filler itself, as for
        /// owl:allValuesFrom and owl:someValuesFrom.
        /// </summary>
        private abstract class UniversalRestrictionParserBase : RestrictionParserBase
        {
            protected UniversalRestrictionParserBase(Iri uri)
                :base(uri)
            {}

            public sealed override IOWLRestriction Parse(ParserContext context, IRDFIdentifier restriction, IOWLObjectProperty property, IRDFNode value)
            {
                switch (value)
                {
                    // Declared classes are checked first; the next case accepts any identifier,
                    // blank node or URI, already in the anonymous dictionary.
                    case RDFUri uri when context.Declarations.OWLClasses.TryGetValue(uri.Iri, out IOWLClass owlClass):
                        return CreateObjectRestriction(property, owlClass);
                    case IRDFIdentifier identifier when context.AnonymousClassExpressions.TryGetValue(identifier, out IOWLAnonymousClassExpression anonymousClassExpression):
                        return CreateObjectRestriction(property, anonymousClassExpression);
                    default:
                        return null;
                }
            }

            /// <summary>
            /// The base data form accepts only declared datatype URIs; SomeValuesFrom overrides it
            /// to also accept data one-of expressions.
            /// </summary>
            public override IOWLRestriction Parse(ParserContext context, IRDFIdentifier restriction, IOWLDataProperty property, IRDFNode value)
            {
                return value is RDFUri uri && context.Declarations.OWLDatatypes.TryGetValue(uri.Iri, out IOWLDatatype datatype) ? CreateDataRestriction(property, datatype) : null;
            }

            private protected abstract IOWLRestriction CreateObjectRestriction(IOWLObjectProperty property, IOWLClassExpression filler);
            private protected abstract IOWLRestriction CreateDataRestriction(IOWLDataProperty property, IOWLDataRange filler);
        }

        /// <summary>
        /// Uses the base data rule, so its data filler must be a declared datatype URI.
        /// </summary>
        private class AllValuesFrom : UniversalRestrictionParserBase
        {
            public AllValuesFrom()
                :base(Predefined.Iri<OWL2>(OWL2.allValuesFrom))
            {
            }

            private protected override IOWLRestriction CreateObjectRestriction(IOWLObjectProperty property, IOWLClassExpression filler)
            {
                return new OWLObjectAllValuesFrom(property, filler);
            }

            private protected override IOWLRestriction CreateDataRestriction(IOWLDataProperty property, IOWLDataRange filler)
            {
                return new OWLDataAllValuesFrom(property, filler);
            }
        }

        private class SomeValuesFrom : UniversalRestrictionParserBase
        {
            public SomeValuesFrom()
                :base(Predefined.Iri<OWL2>(OWL2.someValuesFrom))
            {}

            /// <summary>
            /// Extends the data case: besides a declared datatype, an identifier whose parsed
            /// expression is a data one-of is accepted as the range.
            /// </summary>
            public sealed override IOWLRestriction Parse(ParserContext context, IRDFIdentifier restriction, IOWLDataProperty property, IRDFNode value)
            {
                switch (value)
                {
                    case RDFUri uri when context.Declarations.OWLDatatypes.TryGetValue(uri.Iri, out IOWLDatatype datatype):
                        return CreateDataRestriction(property, datatype);
                    case IRDFIdentifier identifier when context.AnonymousClassExpressions.TryGetValue(identifier, out IOWLAnonymousClassExpression anonymousClassExpression):
                        {
                            // Any other anonymous expression, such as an object intersection, is
                            // rejected as a data range and yields null.
                            return
                                anonymousClassExpression is IOWLDataOneOf oneOf
                                ? CreateDataRestriction(property, oneOf)
                                : null;
                        }
                    default:
                        return null;
                }
            }
            private protected override IOWLRestriction CreateObjectRestriction(IOWLObjectProperty property, IOWLClassExpression filler)
            {
                return new OWLObjectSomeValuesFrom(property, filler);
            }

            private protected override IOWLRestriction CreateDataRestriction(IOWLDataProperty property, IOWLDataRange filler)
            {
                return new OWLDataSomeValuesFrom(property, filler);
            }
        }
    }
}
