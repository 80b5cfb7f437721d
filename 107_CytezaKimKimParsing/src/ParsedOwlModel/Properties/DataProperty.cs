/*
 * The restrictions a class puts on one data property, parsed into constraints: the datatypes its
 * values take, how many values of each datatype, the values it is fixed to and the values it is
 * chosen from. The data counterpart of ObjectProperty.
 */
using Cyteza.Kim.Common.Exceptions;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Other;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes.Abstract;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;

public class DataProperty :
    IOwlRestrictionSetParseResult<
        IOWLDataRange,
        IOWLDatatype,
        IOWLDataProperty,
        DataPropertyTypeConstraint,
        LiteralValueConstraint,
        LiteralOneOfConstraint>
{
    private readonly List<DataProperty> directSubProperties = new();

    private DataProperty(OwlClassParseResult parsedClass, IOWLDataProperty propertyExpression)
    {
        ForClass = parsedClass;
        ForPropertyExpression = propertyExpression;
        OWLRestrictions = new List<IOWLRestriction>();
        CardinalityConstraints = new DataPropertyCardinalityConstraint();
        TypeConstraint = new DataPropertyTypeConstraint();
        ValueConstraint = new LiteralValueConstraint();
        OneOfConstraint = new LiteralOneOfConstraint();
    }

    public OwlClassParseResult ForClass { get; }

    public string PropertyName => NamingExtractor.ExtractNameFromIri(ForPropertyExpression.Iri);

    public List<IOWLRestriction> OWLRestrictions { get; }

    public IOWLDataProperty ForPropertyExpression { get; }

    public CardinalityConstraint<IOWLDataRange, IOWLDatatype> CardinalityConstraints { get; }

    public DataPropertyTypeConstraint TypeConstraint { get; }

    public LiteralValueConstraint ValueConstraint { get; }

    public LiteralOneOfConstraint OneOfConstraint { get; }

    /// <summary>
    /// Process a collection of restrictions: the result holds the constraints per data property.
    /// </summary>
    public static ICollection<DataProperty> From(
        OwlClassParseResult parsedClass,
        IEnumerable<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions,
        IEnumerable<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        var parseResults = new Dictionary<IOWLDataProperty, DataProperty>();

        foreach (var restriction in quantifiedRestrictions.OfType<IOWLQuantifiedDataRestriction>())
            GetParseResult(parsedClass, restriction, parseResults).Process(restriction);

        foreach (var restriction in hasValueRestrictions.OfType<IOWLDataHasValue>())
            GetParseResult(parsedClass, restriction, parseResults).Process(restriction);

        foreach (var dataProperty in parseResults.Values)
        {
            dataProperty.CompleteTypeConstraint(immutableOntology);
            dataProperty.CalculateSubProperties(basicKimLibReasoner);
        }

        return parseResults.Values;
    }

    /// <summary>
    /// Joins the constraints of two data properties (such as those a class inherits) into a new one.
    /// </summary>
    public static DataProperty Join(DataProperty a, DataProperty b, ImmutableOntology immutableOntology, BasicKimLibReasoner basicKimLibReasoner)
    {
        var joined = new DataProperty(a.ForClass, a.ForPropertyExpression);
        foreach (var restriction in b.OWLRestrictions.Concat(a.OWLRestrictions))
            joined.Process(restriction);
        joined.CompleteTypeConstraint(immutableOntology);
        joined.CalculateSubProperties(basicKimLibReasoner);
        return joined;
    }

    public List<DataProperty> GetSubProperties(bool direct = false)
    {
        if (direct)
            return directSubProperties;

        return directSubProperties.Concat(directSubProperties.SelectMany(sp => sp.GetSubProperties())).ToList();
    }

    private static DataProperty GetParseResult(
        OwlClassParseResult parsedClass,
        IOWLRestriction restriction,
        IDictionary<IOWLDataProperty, DataProperty> parseResults)
    {
        if (restriction.PropertyExpression is not IOWLDataProperty dataProperty)
            throw new UnsupportedFeatureException(
                $"Processing an IOWLRestriction with PropertyExpression {restriction.PropertyExpression}.");

        if (!parseResults.TryGetValue(dataProperty, out var parseResult))
        {
            parseResult = new DataProperty(parsedClass, dataProperty);
            parseResults.Add(dataProperty, parseResult);
        }

        return parseResult;
    }

    private void Process(IOWLRestriction restriction)
    {
        if (OWLRestrictions.Contains(restriction))
            return;
        OWLRestrictions.Add(restriction);

        switch (restriction)
        {
            case IOWLDataAllValuesFrom allValuesFrom:
                TypeConstraint.Add(allValuesFrom.Filler);
                break;
            case IOWLDataSomeValuesFrom { Filler: IOWLDataOneOf oneOf }:
                foreach (var literal in oneOf.Operands)
                    OneOfConstraint.ParseAndAdd(literal);
                break;
            case IOWLDataSomeValuesFrom someValuesFrom:
                CardinalityConstraints.Add(someValuesFrom.Filler, 1, null);
                break;
            case IOWLDataExactCardinality exactCardinality:
                CardinalityConstraints.Add(exactCardinality.Filler, exactCardinality.Cardinality, exactCardinality.Cardinality);
                break;
            case IOWLDataMinCardinality minCardinality:
                CardinalityConstraints.Add(minCardinality.Filler, minCardinality.Cardinality, null);
                break;
            case IOWLDataMaxCardinality maxCardinality:
                CardinalityConstraints.Add(maxCardinality.Filler, null, maxCardinality.Cardinality);
                break;
            case IOWLDataHasValue hasValue:
                ValueConstraint.ParseAndAdd(hasValue, TypeConstraint.LogicalCombinationOf is Undefined<IOWLDatatype> ? null : TypeConstraint);
                break;
            default:
                throw new UnsupportedFeatureException($"Processing the data restriction {restriction}.");
        }
    }

    /// <summary>
    /// Without an all-values-from restriction the datatype comes from a single cardinality
    /// restriction, else from the property's range.
    /// </summary>
    private void CompleteTypeConstraint(ImmutableOntology immutableOntology)
    {
        if (TypeConstraint.LogicalCombinationOf is not Undefined<IOWLDatatype>)
            return;

        var constrained = CardinalityConstraints.ConstrainedCombinations.ToList();
        if (constrained.Count == 1)
        {
            TypeConstraint.Add(constrained[0]);
            return;
        }

        var ranges = immutableOntology.DataPropertyRangeAxiomsForProperty(ForPropertyExpression).ToList();
        if (ranges.Count == 1)
            TypeConstraint.Add(ranges[0].Range);
    }

    /// <summary>A sub property takes the constraints of its super property.</summary>
    private void CalculateSubProperties(BasicKimLibReasoner basicKimLibReasoner)
    {
        directSubProperties.Clear();
        foreach (var subProperty in basicKimLibReasoner.GetSubDataProperties(ForPropertyExpression, true))
        {
            var sub = new DataProperty(ForClass, subProperty);
            foreach (var restriction in OWLRestrictions)
                sub.Process(restriction);
            sub.CalculateSubProperties(basicKimLibReasoner);
            directSubProperties.Add(sub);
        }
    }
}
