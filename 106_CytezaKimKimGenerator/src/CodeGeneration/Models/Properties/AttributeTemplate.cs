/*
 * Builds a property template for an OWL data property from a parsed restriction set. The property
 * IRI, name, cardinality bounds and literal datatype are read from that set on each access. Types,
 * dependencies and sub-properties come from the GeneratedPropertyTemplate base.
 */
#nullable enable
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Other;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Types;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.Common.Rfc3987;
using System.Collections.Generic;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties
{
    /// <summary>
    /// This class holds information about a property, which needs to be generated.
    /// </summary>
    public class AttributeTemplate : GeneratedPropertyTemplate, IAttributeTemplate
    {
        internal IOwlRestrictionSetParseResult<IOWLDataRange, IOWLDatatype, IOWLDataProperty, DataPropertyTypeConstraint, LiteralValueConstraint, LiteralOneOfConstraint> ParsedRestrictionSet { get; }

        public AttributeTemplate(IOwlRestrictionSetParseResult<IOWLDataRange, IOWLDatatype, IOWLDataProperty, DataPropertyTypeConstraint, LiteralValueConstraint, LiteralOneOfConstraint> parsedRestrictionSet, RealClassTemplate owner, TypeTemplate typeTemplate, IEnumerable<Iri> subPropertyIris = null) : base(owner, typeTemplate, subPropertyIris)
        {
            ParsedRestrictionSet = parsedRestrictionSet;
        }

        public override Iri? PropertyIri => ParsedRestrictionSet.ForPropertyExpression.Iri;

        /// <summary>
        /// Yields an empty name when the restriction has no property IRI. Otherwise the name is
        /// extracted from the IRI, with the ! operator discarding the nullable annotation on the
        /// result.
        /// </summary>
        public override string Name => PropertyIri is null
            ? string.Empty
            : NamingExtractor.ExtractNameFromIri(PropertyIri.Value)!;

        /// <summary>
        /// Both bounds run the cardinality extraction over the same cardinality and type
        /// constraints and keep one half of the returned pair, so every read recomputes the pair.
        /// </summary>
        public override uint UpperBound => TypeCardinalityExtractor.ExtractCardinalityFrom(ParsedRestrictionSet.CardinalityConstraints, ParsedRestrictionSet.TypeConstraint).upperCardinality;

        public override uint LowerBound => TypeCardinalityExtractor.ExtractCardinalityFrom(ParsedRestrictionSet.CardinalityConstraints, ParsedRestrictionSet.TypeConstraint).lowerCardinality;

        /// <summary>
        /// A datatype IRI is reported only when the type constraint is a single datatype. Any other
        /// logical combination, such as a union of datatypes, gives null.
        /// </summary>
        public override Iri? LiteralType =>
            ParsedRestrictionSet.TypeConstraint.LogicalCombinationOf is SingleElement<IOWLDatatype> ? ((SingleElement<IOWLDatatype>)ParsedRestrictionSet.TypeConstraint.LogicalCombinationOf).Element.Iri : (Iri?)null;
    }
}
