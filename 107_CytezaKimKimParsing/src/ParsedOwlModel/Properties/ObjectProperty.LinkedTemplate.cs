/*
 * Describes one link from an object property to template instance classes: the class combination,
 * how the link is required, and an optional name and cardinalities. The first constructor takes
 * these values as given. The second constructor derives them from an exact or max cardinality
 * restriction. An exact restriction gives MandatoryChild and any other gives OptionalChild. When
 * the filler is an intersection, its data has-value operands supply the cardinality, the incoming
 * and outgoing cardinality and the name. ObjectProperty builds Refer links with the first
 * constructor and child links with the second, and may later fill a missing name or cardinality
 * through the setters.
 */
using System.Linq;
using Cyteza.Kim.Common.Exceptions;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
using Cyteza.Kim.KimParsing.Util;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.Vocabularies.Predefined;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;

public partial class ObjectProperty
{
    public class LinkedTemplate
    {
        internal LinkedTemplate(
            LogicalCombinationOf<IOWLClass> logicalCombinationOf,
            LinkedTemplateRequirement requirement,
            string? name = null,
            IKimTemplate.ITemplateRelation.CardinalityOptions? cardinality = null)
        {
            LogicalCombinationOf = logicalCombinationOf;
            Requirement = requirement;
            Name = name;
            Cardinality = cardinality;
        }

        internal LinkedTemplate(
            IOWLObjectCardinalityRestriction owlObjectCardinalityRestriction,
            LogicalCombinationOf<IOWLClass> logicalCombinationOf)
        {
            // Max 0 or 1 passes and max 2 or more throws. Exact cardinalities pass with any count,
            // and the count itself is not stored on the link.
            if (owlObjectCardinalityRestriction is IOWLObjectMaxCardinality &&
                owlObjectCardinalityRestriction.Cardinality > 1)
                throw new UnsupportedFeatureException(
                    "We currently do not support max cardinality restrictions with a cardinality > 1 for linked template instances.");

            var linkedTemplateRequirement =
                owlObjectCardinalityRestriction is IOWLObjectExactCardinality
                    ? LinkedTemplateRequirement.MandatoryChild
                    : LinkedTemplateRequirement.OptionalChild;
            LogicalCombinationOf = logicalCombinationOf;
            Requirement = linkedTemplateRequirement;

            // A plain class or union filler has no operands to read, so the name and all three
            // cardinalities stay null.
            if (owlObjectCardinalityRestriction.Filler is not IOWLObjectIntersectionOf owlObjectIntersectionOf)
                return;

            // Only the first has-value operand on the hasCardinality data property counts. A value
            // other than the two cardinality strings, or no such operand, yields null.
            Cardinality = owlObjectIntersectionOf.Operands.OfType<IOWLDataHasValue>().FirstOrDefault(op =>
                op.PropertyExpression is IOWLDataProperty { Iri: var iri }
                && iri == KNXv2Mac.hasCardinality.Iri())?.Filler.Value switch
            {
                OneCardinalityString => IKimTemplate.ITemplateRelation.CardinalityOptions.One,
                ManyCardinalityString => IKimTemplate.ITemplateRelation.CardinalityOptions.Many,
                _ => null
            };

            // Incoming and outgoing cardinality follow the same pattern, looked up by their full
            // IRIs interned through Iris.GetOrAdd.
            IncomingCardinality = owlObjectIntersectionOf.Operands.OfType<IOWLDataHasValue>().FirstOrDefault(op =>
                op.PropertyExpression is IOWLDataProperty { Iri: var iri }
                && iri.Equals(Iris.GetOrAdd(
                    "http://schema.cyteza.org/2020/ontology/mac#hasIncomingCardinality")))?.Filler.Value switch
            {
                OneCardinalityString => IKimTemplate.ITemplateRelation.CardinalityOptions.One,
                ManyCardinalityString => IKimTemplate.ITemplateRelation.CardinalityOptions.Many,
                _ => null
            };
            OutgoingCardinality = owlObjectIntersectionOf.Operands.OfType<IOWLDataHasValue>().FirstOrDefault(
                op =>
                    op.PropertyExpression is IOWLDataProperty { Iri: var iri } &&
                    iri.Equals(
                        Iris.GetOrAdd(
                            "http://schema.cyteza.org/2020/ontology/mac#hasOutgoingCardinality")))?.Filler.Value switch
            {
                OneCardinalityString => IKimTemplate.ITemplateRelation.CardinalityOptions.One,
                ManyCardinalityString => IKimTemplate.ITemplateRelation.CardinalityOptions.Many,
                _ => null
            };
            // The name is the raw filler value of the first operand on the hasName data property,
            // or null if there is none.
            Name = owlObjectIntersectionOf.Operands.OfType<IOWLDataHasValue>().FirstOrDefault(
                op =>
                    op.PropertyExpression is IOWLDataProperty { Iri: var iri } &&
                    iri == KNXv2Mac.hasName.Iri())?.Filler.Value;
        }

        public LogicalCombinationOf<IOWLClass> LogicalCombinationOf { get; }
        public LinkedTemplateRequirement Requirement { get; }
        /// <summary>
        /// Name and Cardinality are settable so that ObjectProperty.AddLinkedChildTemplate can fill
        /// them in from a later matching restriction.
        /// </summary>
        public string? Name { get; set; }
        public IKimTemplate.ITemplateRelation.CardinalityOptions? Cardinality { get; set; }
        public IKimTemplate.ITemplateRelation.CardinalityOptions? IncomingCardinality { get; set; }
        public IKimTemplate.ITemplateRelation.CardinalityOptions? OutgoingCardinality { get; set; }

        /// <summary>
        /// Set once at construction. The cardinality constructor yields only MandatoryChild or
        /// OptionalChild, while ObjectProperty creates Refer links for all-values-from fillers.
        /// </summary>
        public enum LinkedTemplateRequirement
        {
            NoRequirement,
            OptionalChild,
            MandatoryChild,
            Refer,
            OnlyIf,
            Trap,

            // The same requirements under the names the runtime templates (105) use.
            MandatoryNew = MandatoryChild,
            OptionalNew = OptionalChild,
            MandatoryReference = Refer,
        }
    }
}
