/*
 * Converts OWL class expressions and quantified restrictions into trees of type combinations.
 * Named classes become single entity types, unions become Or nodes and intersections become And
 * nodes, built by recursion. Data-range fillers become native types through a datatype visitor.
 * Each named class that is reached is enqueued on the caller's queue for later processing. An
 * intersection that contains value restrictions and exactly one named class collapses to that
 * class alone.
 */
using Cyteza.Kim.DataStructures;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Exceptions;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Other;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.KimParsing.Visitors;
using Cyteza.Kim.OWL2Reasoner;
using System;
using System.Linq;

namespace Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types
{
    public static class TypeExtractor
    {
        public static TypeCombination ParseToPropertyType(IOWLClassExpression targetClassExp, QueueMaxOnce<IOWLClass> queue)
        {
            // The same queue is passed to every nested operand, so a null queue is rejected before
            // any recursion starts.
            queue = queue ?? throw new ArgumentNullException(nameof(queue));

            switch (targetClassExp)
            {
                case IOWLClass targetClass:
                    queue.Enqueue(targetClass);
                    return new SingleType(ParseToKimType(targetClass));
                case IOWLObjectUnionOf objectUnionOf:
                    // Each operand recurses with the shared queue. For example, A or (B and C)
                    // yields Or[A, And[B, C]] and enqueues A, B and C in that order.
                    return new OrCombination(objectUnionOf.Operands.Select(p => ParseToPropertyType(p, queue)).ToList());
                case IOWLObjectIntersectionOf objectIntersectionOf:
                    return new AndCombination(objectIntersectionOf.Operands.Select(p => ParseToPropertyType(p, queue)).ToList());
                default:
                    // Any other expression, such as a restriction nested inside a union, throws.
                    throw new UnhandledTypeException($"Unhandled type in {nameof(ParseToPropertyType)} > ParseTargetClassExpression (classExpression) {targetClassExp}");
            }
        }

        public static TypeCombination ParseToPropertyType(IOWLQuantifiedRestriction<IOWLPropertyRange> restriction, QueueMaxOnce<IOWLClass> queue)
        {
            switch (restriction)
            {
                case IHasFiller<IOWLDataRange> hasDataRange:
                    // Data restrictions map directly to a native type and enqueue nothing.
                    return new SingleType(ParseToNativeType(hasDataRange.Filler));
                // This guarded case is tried first. When the helper returns null, the next case
                // parses the filler as an ordinary class expression.
                case IHasFiller<IOWLClassExpression> hasClassExpression when AnonymousTemplateType(hasClassExpression, queue) is TypeCombination typeCombination:
                    return typeCombination;
                case IHasFiller<IOWLClassExpression> hasClassExpression:
                    return ParseToPropertyType(hasClassExpression.Filler, queue);
                default:
                    throw new UnhandledTypeException($"Unhandled type in {nameof(ParseToPropertyType)} {restriction}");
            }
        }

        public static NativeTypeInformation ParseToNativeType(IOWLDataRange dataRange)
        {
            // Only named datatypes are accepted; any other data range throws.
            if (!(dataRange is IOWLDatatype datatype))
                throw new UnhandledTypeException("Type of IOWLDatatype expected.");

            var nativeTypeVisitor = new DatatypeVisitor();
            datatype.Accept(nativeTypeVisitor);
            // The visitor sets NativeType during Accept, so it is read only after that call.
            return new NativeTypeInformation(datatype.Iri, nativeTypeVisitor.NativeType);
        }

        public static KimEntityTypeInformation ParseToKimType(IOWLClass iOWLClass)
        {
            iOWLClass = iOWLClass ?? throw new ArgumentNullException(nameof(iOWLClass));
            var name = NamingExtractor.ExtractNameFromIri(iOWLClass.Iri);
            var nameSpace = NamingExtractor.ExtractNameSpaceFromIri(iOWLClass.Iri);

            return new KimEntityTypeInformation(iOWLClass.Iri, name, nameSpace);
        }

        private static TypeCombination AnonymousTemplateType(
            IHasFiller<IOWLClassExpression> restrictionWithFiller, QueueMaxOnce<IOWLClass> queue)
        {
            // A null return means the filler is not a template, and the caller falls back.
            if (!(restrictionWithFiller.Filler is  IOWLObjectIntersectionOf objectIntersectionOf))
                return null;

            var classes = objectIntersectionOf.Operands.OfType<IOWLClass>().ToList();
            var hasValues = objectIntersectionOf.Operands.OfType<IOWLObjectHasValue>().ToList();
            var hasDataValues = objectIntersectionOf.Operands.OfType<IOWLDataHasValue>().ToList();
            // Without any has-value operand, the intersection is left to be parsed as an ordinary
            // And combination.
            if (hasValues.Count + hasDataValues.Count == 0)
                return null;
            // For example, Person and (hasRole value Admin) yields SingleType(Person) and drops
            // the value restriction. Zero or two named classes throw.
            if (classes.Count != 1)
                throw new UnhandledTypeException($"Unhandled type in {nameof(AnonymousTemplateType)} {restrictionWithFiller}");

            queue.Enqueue(classes.First());
            return new SingleType(ParseToKimType(classes.First()));
        }
    }
}
