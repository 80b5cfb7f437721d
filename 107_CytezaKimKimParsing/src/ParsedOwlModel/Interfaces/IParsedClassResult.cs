/*
 * What the parser hands on for each OWL class: the class with its super classes, its restrictions
 * parsed per property (object and data), its annotations and its named individuals, and for each
 * property restriction set its cardinality, type, value and one-of constraints.
 */
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;

public interface IParsedClassResult
{
    string ClassName { get; }

    Iri ClassIri { get; }

    IOWLClass OWLClass { get; }

    ICollection<IOWLClass> SuperClasses { get; }

    ICollection<IOWLNamedIndividualParseResult> Individuals { get; }

    ICollection<IParsedAnnotation> AllParsedAnnotations { get; }

    IReadOnlyCollection<IParsedAnnotation> AnnotationsForClass();

    IReadOnlyCollection<IParsedAnnotation> AnnotationsForClass(Iri annotationPropertyIri);

    IReadOnlyCollection<IParsedAnnotation> AnnotationsForObjectProperty(IOWLObjectProperty owlObjectProperty);

    IReadOnlyCollection<IParsedAnnotation> AnnotationsForDataProperty(IOWLDataProperty owlDataProperty);

    ICollection<IOWLNamedIndividualParseResult> GetIndividuals(bool searchDirectDeclarations = true);

    void AddParsedSuperClass(IParsedClassResult parsedSuperClass);

    void AddParsedSubClass(IParsedClassResult parsedSubClass);

    ICollection<IParsedClassResult> ParsedSuperClasses(bool directProperties = true);

    ICollection<ObjectProperty> ParsedObjectRestrictions(bool directProperties = false, bool includeSubProperties = false);

    ICollection<DataProperty> ParsedDataRestrictions(bool directProperties = false, bool includeSubProperties = false);

    ObjectProperty? AllRestrictionsForObjectProperty(Iri objectPropertyIri);

    DataProperty? AllRestrictionsForDataProperty(Iri dataPropertyIri);
}

/// <summary>A named individual with its annotations and the values its property assertions give.</summary>
public interface IOWLNamedIndividualParseResult
{
    Iri Iri { get; }

    IOWLNamedIndividual Individual { get; }

    ICollection<IParsedAnnotation> AllParsedAnnotations { get; }

    IReadOnlyDictionary<IOWLDataProperty, List<IParsedLiteral>> DataValues { get; }

    IReadOnlyDictionary<IOWLObjectProperty, List<IParsedNamedIndividual>> ObjectValues { get; }

    void Add(ParsedClass parsedClass);
}

/// <summary>A value that a property is restricted to: a literal or a named individual.</summary>
public interface IParsedHasValueRestriction
{
}

public interface IParsedLiteral : IParsedHasValueRestriction
{
    IOWLLiteral Literal { get; }
}

public interface IParsedLiteral<out TValue> : IParsedLiteral
{
    TValue ParsedLiteralValue { get; }
}

public interface IParsedBooleanValue : IParsedLiteral<bool> { }

public interface IParsedDateTimeValue : IParsedLiteral<DateTime> { }

public interface IParsedDoubleValue : IParsedLiteral<double> { }

public interface IParsedFloatValue : IParsedLiteral<float> { }

public interface IParsedLongValue : IParsedLiteral<long> { }

public interface IParsedULongValue : IParsedLiteral<ulong> { }

public interface IParsedStringValue : IParsedLiteral<string> { }

public interface IParsedTaggedStringValue : IParsedLiteral<Cyteza.Kim.Common.TaggedString.Interfaces.ILanguageTaggedString> { }

public interface IParsedNamedIndividual : IParsedHasValueRestriction
{
    IOWLNamedIndividual Individual { get; }
}

public interface ITypeConstraint<in TFiller, TTypeElement>
{
    LogicalCombinationOf<TTypeElement> LogicalCombinationOf { get; }

    void Add(TFiller additionalConstraint);

    void Add(LogicalCombinationOf<TTypeElement> otherLogicalCombinationOf);

    bool SatisfiesConstraint(IEnumerable<TTypeElement> elementsToVerify);
}

public interface ICardinalityConstraint<in TFiller, TElement>
{
    IEnumerable<LogicalCombinationOf<TElement>> ConstrainedCombinations { get; }

    (uint? lowerBound, uint? upperBound) GetBounds(LogicalCombinationOf<TElement> constrainedCombination);

    void Add(TFiller filler, uint? lowerBound, uint? upperBound);

    bool Satisfies(IOWLIndividual individual);
}

public interface IValueConstraint
{
    IReadOnlyCollection<IParsedHasValueRestriction> ParsedHasValueRestrictions { get; }
}

public interface IOneOfConstraint
{
    IReadOnlyCollection<IParsedHasValueRestriction> ParsedHasValueRestrictions { get; }

    bool Exists { get; }
}

/// <summary>The restrictions a class puts on one property, parsed into constraints.</summary>
/// <typeparam name="TFiller">What restrictions on the property are filled with (class expression or data range).</typeparam>
/// <typeparam name="TElement">The named types the constraints combine (classes or datatypes).</typeparam>
/// <typeparam name="TProperty">The property.</typeparam>
public interface IOwlRestrictionSetParseResult<TFiller, TElement, out TProperty, out TTypeConstraint, out TValueConstraint, out TOneOfConstraint>
    where TProperty : IOWLProperty
    where TTypeConstraint : ITypeConstraint<TFiller, TElement>
    where TValueConstraint : IValueConstraint
    where TOneOfConstraint : IOneOfConstraint
{
    string PropertyName { get; }

    List<IOWLRestriction> OWLRestrictions { get; }

    TProperty ForPropertyExpression { get; }

    CardinalityConstraint<TFiller, TElement> CardinalityConstraints { get; }

    TTypeConstraint TypeConstraint { get; }

    TValueConstraint ValueConstraint { get; }

    TOneOfConstraint OneOfConstraint { get; }
}
