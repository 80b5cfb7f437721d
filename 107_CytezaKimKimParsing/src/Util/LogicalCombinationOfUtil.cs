/*
 * Turns OWL data ranges and class expressions into trees of single, and, or and undefined
 * combinations, then reasons over those trees. FromClassExpression builds the class tree
 * recursively. IsSubsetPossible walks two such trees, splitting the left tree first and then the
 * right one down to single classes, where the reasoner's subclass list decides membership.
 * TargetsTemplates classifies leaves with ParsedClassTypeHelper and accepts only a few tree shapes
 * whose leaves are template instances or containers. Every method is static and works only on its
 * arguments, so no state is shared and no call order is needed.
 */
namespace Cyteza.Kim.KimParsing.Util
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common;
    using Common.Exceptions;
    using Common.LogicalCombinationOf;
    using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
    using Cyteza.Kim.OWL2Reasoner;

    public static class LogicalCombinationOfUtil
    {
        /// <summary>
        /// Maps a datatype to a single leaf and a one-of to the datatypes of its literal operands;
        /// any other data range throws.
        /// </summary>
        public static LogicalCombinationOf<IOWLDatatype> FromDataRange(IOWLDataRange dataRange)
        {
            switch (dataRange)
            {
                case IOWLDatatype datatype:
                    return new SingleElement<IOWLDatatype>(datatype);
                case IOWLDataOneOf dataOneOf:
                    // An empty one-of becomes Undefined rather than an or with no operands.
                    if (!dataOneOf.Operands.Any())
                    {
                        return new Undefined<IOWLDatatype>();
                    }

                    if (dataOneOf.Operands.Count == 1)
                    {
                        return new SingleElement<IOWLDatatype>(dataOneOf.Operands.First().Datatype);
                    }

                    // The count check runs before Distinct, so two integer literals give an or
                    // holding one integer leaf, not a single leaf; integer, integer, string gives
                    // an or of two leaves.
                    return new OrLogicalCombinationOf<IOWLDatatype>(dataOneOf.Operands.Select(o => o.Datatype).Distinct().Select(dataType =>
                            (LogicalCombinationOf<IOWLDatatype>)new SingleElement<IOWLDatatype>(dataType))
                        .ToList());
                default:
                    throw new UnsupportedFeatureException(
                        $"Extracting the logical combination of datatypes from IOWLDataRange dataRange {dataRange}.");
            }
        }

        /// <summary>
        /// Intersections become and nodes and unions become or nodes, with each operand converted
        /// recursively so nesting is kept. Any other expression becomes Undefined instead of
        /// throwing, so callers must expect Undefined leaves.
        /// </summary>
        public static LogicalCombinationOf<IOWLClass> FromClassExpression(IOWLClassExpression classExpression)
        {
            switch (classExpression)
            {
                case IOWLClass owlClass:
                    return new SingleElement<IOWLClass>(owlClass);
                case IOWLObjectIntersectionOf owlObjectIntersectionOf:
                    return new AndLogicalCombinationOf<IOWLClass>(owlObjectIntersectionOf.Operands.Select(FromClassExpression).ToList());
                case IOWLObjectUnionOf owlObjectUnionOf:
                    return new OrLogicalCombinationOf<IOWLClass>(owlObjectUnionOf.Operands.Select(FromClassExpression).ToList());
                default:
                    return new Undefined<IOWLClass>();
            }
        }

        /// <summary>
        /// Splits the left tree first. An and node passes if any operand fits, since an
        /// intersection lies inside the superset when one of its parts does. An or node needs every
        /// operand to fit. Undefined returns true, so an unknown shape never rules a subset out;
        /// for example, and(A, Undefined) against any superset is true because the Undefined
        /// operand fits.
        /// </summary>
        public static bool IsSubsetPossible(this LogicalCombinationOf<IOWLClass> possibleSubset,
            LogicalCombinationOf<IOWLClass> superSetToCheck,
            BasicKimLibReasoner reasoner)
        {
            switch (possibleSubset)
            {
                case SingleElement<IOWLClass> element:
                    return IsSubsetPossible(element.Element, superSetToCheck, reasoner);
                case AndLogicalCombinationOf<IOWLClass> andLogicalCombinationOf:
                    return andLogicalCombinationOf.Operands.Any(op => IsSubsetPossible(op, superSetToCheck, reasoner));
                case OrLogicalCombinationOf<IOWLClass> orLogicalCombinationOf:
                    return orLogicalCombinationOf.Operands.All(op => IsSubsetPossible(op, superSetToCheck, reasoner));
                case Undefined<IOWLClass> undefined:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException(nameof(possibleSubset), possibleSubset, null);
            }
        }

        /// <summary>
        /// Tests one class against the superset tree: an and node needs every operand to accept the
        /// class, an or node needs just one, and Undefined accepts anything.
        /// </summary>
        private static bool IsSubsetPossible(IOWLClass @class,
            LogicalCombinationOf<IOWLClass> superSetToCheck,
            BasicKimLibReasoner reasoner)
        {
            switch (superSetToCheck)
            {
                case SingleElement<IOWLClass> element:
                    // The leaf's own class is appended to its subclass list so a class counts as a
                    // subset of itself; for example, class A against leaf A is true.
                    return reasoner.GetSubClasses(element.Element, false).Concat(new List<IOWLClass>() {element.Element}).Contains(@class);
                case AndLogicalCombinationOf<IOWLClass> andLogicalCombinationOf:
                    return andLogicalCombinationOf.Operands.All(op => IsSubsetPossible(@class, op, reasoner));
                case OrLogicalCombinationOf<IOWLClass> orLogicalCombinationOf:
                    return orLogicalCombinationOf.Operands.Any(op => IsSubsetPossible(@class, op, reasoner));
                case Undefined<IOWLClass> undefined:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException(nameof(superSetToCheck), superSetToCheck, null);
            }
        }

        /// <summary>
        /// True only for a single template leaf, an or whose operands are all template leaves, or
        /// an and made of exactly one such leaf or one such or with every other operand Undefined.
        /// Template means the parsed type is a template instance or a template container.
        /// </summary>
        public static bool TargetsTemplates(LogicalCombinationOf<IOWLClass> logicalCombinationOf,
            BasicKimLibReasoner basicKimLibReasoner, ImmutableOntology immutableOntology)
        {
            switch (logicalCombinationOf)
            {
                case SingleElement<IOWLClass> singleElement:
                    var parsedClassType =
                        ParsedClassTypeHelper.DetermineParsedClassType(singleElement.Element, basicKimLibReasoner,
                            immutableOntology);
                    return parsedClassType is ParsedClass.ParsedClassType.ParsedTemplateInstance
                           || parsedClassType is ParsedClass.ParsedClassType.ParsedTemplateContainer;
                case OrLogicalCombinationOf<IOWLClass> orLogicalCombinationOf:
                    // An or holding any nested and, or or Undefined operand is rejected before any
                    // leaf is classified.
                    if (orLogicalCombinationOf.Operands.Any(x => !(x is SingleElement<IOWLClass>)))
                    {
                        return false;
                    }

                    var allOrParsedTypes = orLogicalCombinationOf.Operands.Select(combinationOf =>
                            ParsedClassTypeHelper.DetermineParsedClassType(
                                ((SingleElement<IOWLClass>) combinationOf).Element, basicKimLibReasoner,
                                immutableOntology))
                        .ToArray();

                    if (allOrParsedTypes.All(parsedClassType => parsedClassType is ParsedClass.ParsedClassType.ParsedTemplateInstance ||
                            parsedClassType is ParsedClass.ParsedClassType.ParsedTemplateContainer))
                    {
                        return true;
                    }

                    return false;
                case AndLogicalCombinationOf<IOWLClass> andLogicalCombinationOf:
                    var singleElements =
                        andLogicalCombinationOf.Operands.OfType<SingleElement<IOWLClass>>().ToArray();
                    var undefined =
                        andLogicalCombinationOf.Operands.OfType<Undefined<IOWLClass>>().ToArray();

                    var orLogicalCombinationOfs =
                        andLogicalCombinationOf.Operands.OfType<OrLogicalCombinationOf<IOWLClass>>().ToArray();

                    // Lets through only an and with exactly one or and no leaves, or with no or
                    // and exactly one leaf; and(A, B) has no or and two leaves, so it fails both
                    // tests and returns false.
                    if (orLogicalCombinationOfs.Length != 1 || singleElements.Length != 0)
                    {
                        if (orLogicalCombinationOfs.Length != 0 || singleElements.Length != 1)
                        {
                            return false;
                        }
                    }

                    if (orLogicalCombinationOfs.TryGetSingle(out var orLogicalCombination))
                    {
                        if (orLogicalCombination.Operands.Any(x => !(x is SingleElement<IOWLClass>)))
                        {
                            return false;
                        }

                        var allParsedTypes = orLogicalCombination.Operands.Select(combinationOf =>
                                ParsedClassTypeHelper.DetermineParsedClassType(
                                    ((SingleElement<IOWLClass>)combinationOf).Element, basicKimLibReasoner,
                                    immutableOntology))
                            .ToArray();

                        // The Undefined count must equal the remaining operands, so any nested and
                        // operand also rejects; and(or(T1, T2), Undefined, Undefined) has three
                        // operands and two Undefined, giving true when T1 and T2 are templates.
                        if (allParsedTypes.All(x => x is ParsedClass.ParsedClassType.ParsedTemplateInstance
                                                    || x is ParsedClass.ParsedClassType.ParsedTemplateContainer)
                            && undefined.Length == andLogicalCombinationOf.Operands.Count - 1)
                        {
                            return true;
                        }

                        return false;
                    }

                    if (singleElements.TryGetSingle(out var singleElement1))
                    {
                        var singleEle = ParsedClassTypeHelper.DetermineParsedClassType(
                            singleElement1.Element, basicKimLibReasoner,
                            immutableOntology);
                        // Same rule as for the or case: the single leaf must be a template and all
                        // other operands Undefined.
                        if ((singleEle is ParsedClass.ParsedClassType.ParsedTemplateInstance ||
                            singleEle is ParsedClass.ParsedClassType.ParsedTemplateContainer )
                            && undefined.Length == andLogicalCombinationOf.Operands.Count - 1)
                        {
                            return true;
                        }

                        return false;
                    }
                    return false;
                // A top-level Undefined, or any other combination type, is treated as not
                // targeting templates.
                default:
                    return false;
            }
        }
    }
}
