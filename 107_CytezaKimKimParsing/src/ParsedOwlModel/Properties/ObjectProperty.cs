/*
 * Gathers, per object property, the OWL restrictions a parsed class places on it and turns them
 * into type, cardinality, value and one-of constraints plus linked template entries. From groups
 * the restrictions by property through GetParseResult and hands each to a Process overload. Each
 * overload first tries the template, anonymous or one-of reading and falls back to a plain
 * constraint. From then completes missing type constraints from a sole cardinality filler or a
 * range axiom, and checks the class against the property domain. Last, it builds a sub-property
 * tree by narrowing each property's constraints to every sub property's most specific range. Join
 * builds a fresh instance by replaying the restriction lists of two instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyteza.Kim.Common;
using Cyteza.Kim.Common.Exceptions;
using Cyteza.Kim.Common.Interned;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.Kim.Predefined;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.Extractors.Other;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Classes.Abstract;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.Util;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.Vocabularies.Predefined;
using VDS.Common.Collections.Enumerations;
using static Cyteza.Kim.Vocabularies.Predefined.Vocabularies;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;

/// <summary>
/// Information about Properties with class context
/// </summary>
public partial class ObjectProperty :
    IOwlRestrictionSetParseResult<
        IOWLClassExpression,
        IOWLClass,
        IOWLObjectProperty,
        ObjectPropertyTypeConstraint,
        NamedIndividualValueConstraint,
        NamedIndividualOneOfConstraint>
{
    /// <summary>
    /// Values of the cardinality data properties that LinkedTemplate maps to CardinalityOptions.One
    /// and Many. Any other value leaves that cardinality null.
    /// </summary>
    private const string OneCardinalityString = "one";
    private const string ManyCardinalityString = "many";

    /// <summary>
    /// Kept so that Join and NarrowSubProperty can build new instances against the same ontology
    /// and reasoner.
    /// </summary>
    private readonly ImmutableOntology immutableOntology;
    private readonly BasicKimLibReasoner basicKimLibReasoner;
    /// <summary>
    /// Template links found while processing. They are exposed read-only through LinkedTemplates
    /// and merged by AddLinkedChildTemplate.
    /// </summary>
    private readonly List<LinkedTemplate> linkedChildTemplates;
    /// <summary>
    /// Filled only by CalculateSubProperties, after every restriction of the class has been
    /// processed.
    /// </summary>
    private readonly List<ObjectProperty> directSubProperties;

    /// <summary>
    /// Private, so instances come only from From, Join or NarrowSubProperty. Every constraint
    /// starts empty, and From spots a TypeConstraint that has not been set yet by its Undefined
    /// combination.
    /// </summary>
    private ObjectProperty(
        OwlClassParseResult parsedClass,
        IOWLObjectProperty propertyExpression,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        ForClass = parsedClass;
        OWLRestrictions = new List<IOWLRestriction>();
        ForPropertyExpression = propertyExpression;
        CardinalityConstraints = new ObjectPropertyCardinalityConstraint();
        TypeConstraint = new ObjectPropertyTypeConstraint();
        ValueConstraint = new NamedIndividualValueConstraint();
        OneOfConstraint = new NamedIndividualOneOfConstraint();
        ParsedAnonymousTemplateInstances = new AnonymousTemplateConstraint();
        linkedChildTemplates = new List<LinkedTemplate>();
        this.immutableOntology = immutableOntology;
        this.basicKimLibReasoner = basicKimLibReasoner;
        directSubProperties = new List<ObjectProperty>();
    }

    public OwlClassParseResult ForClass { get; }

    public string PropertyName => NamingExtractor.ExtractNameFromIri(ForPropertyExpression.Iri);

    /// <summary>
    /// Every restriction accepted by the Process overloads, in arrival order, with duplicates by
    /// Equals skipped. Join rebuilds a property by replaying this list.
    /// </summary>
    public List<IOWLRestriction> OWLRestrictions { get; init; }

    public IOWLObjectProperty ForPropertyExpression { get; }

    /// <summary>
    /// Settable at init so that NarrowSubProperty can give a sub property its filtered bounds
    /// instead of the empty default; the same holds for the next two constraints.
    /// </summary>
    public CardinalityConstraint<IOWLClassExpression, IOWLClass> CardinalityConstraints { get; init; }

    public ObjectPropertyTypeConstraint TypeConstraint { get; init; }

    public NamedIndividualValueConstraint ValueConstraint { get; init; }

    public NamedIndividualOneOfConstraint OneOfConstraint { get; init; }

    public AnonymousTemplateConstraint ParsedAnonymousTemplateInstances { get; }

    /// <summary>
    /// A read-only view over the live list, so links added later also show up in views already
    /// handed out.
    /// </summary>
    public IReadOnlyCollection<LinkedTemplate> LinkedTemplates => linkedChildTemplates.AsReadOnly();

    /// <summary>
    /// Process a collection of restrictions - the result will be a collection of property information per property expression
    /// </summary>
    /// <param name="parsedClass">The class will be used in the results</param>
    /// <param name="quantifiedRestrictions"></param>
    /// <param name="hasValueRestrictions"></param>
    /// <param name="immutableOntology"></param>
    /// <param name="basicKimLibReasoner"></param>
    /// <param name="logicalCombinationOf">For determining whether values satisfy TypeConstraint</param>
    /// <returns>Property information per property expression</returns>
    /// <exception cref="UnusableKimException"></exception>
    public static ICollection<ObjectProperty> From(
        OwlClassParseResult parsedClass,
        IEnumerable<IOWLQuantifiedRestriction<IOWLPropertyRange>> quantifiedRestrictions,
        IEnumerable<IOWLHasValueRestriction<IOWLObject>> hasValueRestrictions,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner,
        LogicalCombinationOf<IOWLClass> logicalCombinationOf)
    {
        // Keyed by property expression, so every restriction on the same property, quantified or
        // has-value, lands in one ObjectProperty.
        IDictionary<IOWLPropertyExpression, ObjectProperty> parseResults =
            new Dictionary<IOWLPropertyExpression, ObjectProperty>();
        // Materialized once because the sequence is walked here and its count is checked again in
        // ExtractTypeConstraintFromCardinalityConstraint.
        var owlQuantifiedRestrictions = quantifiedRestrictions.ToList();

        // Only object restrictions are taken; data restrictions in the same input are skipped by
        // OfType.
        foreach (var owlClassExpression in owlQuantifiedRestrictions.OfType<IOWLQuantifiedObjectRestriction>())
            // ReSharper disable once RedundantTypeArgumentsOfMethod
            GetParseResult(parsedClass, owlClassExpression, parseResults, immutableOntology, basicKimLibReasoner)
                .Process(
                    owlClassExpression,
                    immutableOntology,
                    basicKimLibReasoner);

        foreach (var owlHasValueExpression in hasValueRestrictions.OfType<IOWLObjectHasValue>())
            // ReSharper disable once RedundantTypeArgumentsOfMethod
            GetParseResult(parsedClass, owlHasValueExpression, parseResults, immutableOntology, basicKimLibReasoner)
                .Process(
                    owlHasValueExpression,
                    immutableOntology);

        // The order matters. A property that gets its type from its sole cardinality filler here
        // only has that type checked against the range in the next step; the range is not added to
        // it.
        ExtractTypeConstraintFromCardinalityConstraint();

        ExtractTypeConstraintFromRanges();

        CheckIfOwlClassCanBeGuaranteedSubsetOfDomain();

        // Sub properties are computed last, once each type constraint is final, because narrowing
        // filters that constraint.
        foreach (var p in parseResults.Values)
            CalculateSubProperties(p, immutableOntology, basicKimLibReasoner);

        return parseResults.Values;

        void ExtractTypeConstraintFromCardinalityConstraint()
        {
            // Only quantified restrictions add cardinality constraints, so with none of them there
            // is nothing to derive.
            if (owlQuantifiedRestrictions.Count <= 0)
                return;

            // Example: a lone exactly 2 Valve restriction leaves TypeConstraint Undefined with one
            // constrained combination, Valve, which then becomes the type constraint. With two
            // combinations nothing is added.
            foreach (var objectProperty in parseResults.Values)
                if (objectProperty.TypeConstraint.LogicalCombinationOf is Undefined<IOWLClass>
                    && objectProperty.CardinalityConstraints.ConstrainedCombinations.Count() == 1)
                    objectProperty.TypeConstraint.Add(objectProperty.CardinalityConstraints.ConstrainedCombinations
                        .Single());
        }

        void ExtractTypeConstraintFromRanges()
        {
            // Only a property for which TryGetSingle yields one range axiom is handled. The range
            // is adopted when no type is set; otherwise the existing type must possibly fit inside
            // the range, or the class is rejected.
            foreach (var objectProperty in parseResults.Values)
                if (immutableOntology
                    .ObjectPropertyRangeAxiomsForProperty(objectProperty.ForPropertyExpression)
                    .TryGetSingle(out var rangeAxiom))
                {
                    if (objectProperty.TypeConstraint.LogicalCombinationOf is Undefined<IOWLClass>)
                        objectProperty.TypeConstraint.Add(rangeAxiom.Range);
                    else if (objectProperty.TypeConstraint.LogicalCombinationOf
                             .IsSubsetPossible(
                                 LogicalCombinationOfUtil.FromClassExpression(rangeAxiom.Range),
                                 basicKimLibReasoner) == false)
                        throw new UnusableKimException(
                            $"The subset cannot be guaranteed for {rangeAxiom.Range}");
                }
        }

        void CheckIfOwlClassCanBeGuaranteedSubsetOfDomain()
        {
            // Checks the whole class's combination, not each property's type, against a single
            // domain axiom. A class that cannot possibly lie within the domain makes the parse
            // fail.
            foreach (var objectProperty in parseResults.Values)
                if (immutableOntology
                    .ObjectPropertyDomainAxiomsForProperty(objectProperty.ForPropertyExpression)
                    .TryGetSingle(out var domainAxiom)
                    && logicalCombinationOf
                        .IsSubsetPossible(
                            LogicalCombinationOfUtil.FromClassExpression(domainAxiom.Domain),
                            basicKimLibReasoner) == false)
                    throw new UnusableKimException(
                        $"The subset cannot be guaranteed for {domainAxiom.Domain}");
        }
    }

    /// <summary>
    /// Joins the constraints of two ObjectProperties.
    /// NOTE: Be careful, Join() will not EnforceValid() constraints!
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public ObjectProperty Join(ObjectProperty other)
    {
        // The result starts empty and keeps this instance's class and property expression,
        // whatever the other instance's are.
        var newConstraintCollection =
            new ObjectProperty(
                ForClass,
                ForPropertyExpression,
                immutableOntology,
                basicKimLibReasoner);

        // The other instance's restrictions are replayed before this one's, and because Process
        // skips a restriction equal to one already recorded, shared restrictions apply once. The
        // range, domain and sub-property steps of From are not run, so the result has no sub
        // properties.
        foreach (var restriction in other
                .OWLRestrictions.ToList().Concat(
                    OWLRestrictions))
            if (restriction is IOWLQuantifiedRestriction<IOWLPropertyRange> owlQuantifiedObjectRestriction)
                newConstraintCollection.Process(owlQuantifiedObjectRestriction, immutableOntology, basicKimLibReasoner);
            else if (restriction is IOWLHasValueRestriction<IOWLObject> owlHasValueObjectRestriction)
                newConstraintCollection.Process(owlHasValueObjectRestriction, immutableOntology);

        return newConstraintCollection;
    }

    /// <summary>
    /// With direct set, the stored list itself is returned. Otherwise the direct sub properties
    /// come first, then each one's full descendant list in turn: with B and C under this property
    /// and D under B, the result is B, C, D.
    /// </summary>
    public List<ObjectProperty> GetSubProperties(bool direct = false)
    {
        if (direct)
            return directSubProperties;

        return directSubProperties.Concat(
                directSubProperties.SelectMany(sp => sp.GetSubProperties()))
            .ToList();
    }

    /// <summary>
    /// Always returns a named class; ranges that are not named classes are ignored. Example: range
    /// axioms Device, with two super classes, and Pump, with three, yield Pump.
    /// </summary>
    internal static IOWLClass ObtainMostSpecificRange(
        IOWLObjectProperty property,
        IOWLOntology ontology,
        IOWLReasoner reasoner)
    {
        // Several named ranges all hold, so the one with the most super classes is taken; of several
        // direct super properties, each bounds the range, and the first one is followed.
        var mostSpecificRange =
            ontology.ObjectPropertyRangeAxiomsForProperty(property)
                .Select(rangeAxiom => rangeAxiom.Range).OfType<IOWLClass>()
                .OrderByDescending(range => reasoner.GetSuperClasses(range, false).Count()).FirstOrDefault();

        // Climbs one direct super property per step, each time following only the first one the
        // reasoner lists, until some ancestor has a named range or the chain ends.
        IOWLObjectProperty? next = reasoner.GetSuperObjectProperties(property, true).FirstOrDefault();
        while (mostSpecificRange == null && next != null)
        {
            mostSpecificRange = ontology.ObjectPropertyRangeAxiomsForProperty(next).Select(
                rangeAxiom =>
                    rangeAxiom.Range).OfType<IOWLClass>().OrderByDescending(range => reasoner.GetSuperClasses(range, false).Count()).FirstOrDefault();

            next = reasoner.GetSuperObjectProperties(next, true).FirstOrDefault();
        }

        // Reached when neither the property nor any ancestor that was followed has a named class
        // range.
        if (mostSpecificRange == null)
            // If there is no range specified anywhere, use owl:Thing
            return ontology.GetClassInSignature(OWL2.Thing.Iri()).Required("Owl:Thing must always be defined");

        return mostSpecificRange;
    }

    /// <summary>
    /// Direct sub properties whose range cannot satisfy the parent's type constraint are dropped,
    /// and the rest are narrowed. NarrowSubProperty calls back into this method, so the whole tree
    /// is built depth first, and its null results are removed by OfType.
    /// </summary>
    private static void CalculateSubProperties(
        ObjectProperty objectProperty,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        objectProperty.directSubProperties.AddRange(
            basicKimLibReasoner
                .GetSubObjectProperties(objectProperty.ForPropertyExpression, true)
                .Where(
                    sp => CanParseSubProperty(objectProperty, sp, immutableOntology, basicKimLibReasoner))
                .Select(
                    sp => NarrowSubProperty(objectProperty, sp, immutableOntology, basicKimLibReasoner))
                .OfType<ObjectProperty>().ToList());
    }

    /// <summary>
    /// Returns the template classes a cardinality filler links to, or null when the filler is not
    /// purely templates. Example: the filler Pump and hasName value x, with Pump a template
    /// instance class, is unwrapped to Pump and gives a single-element combination of Pump.
    /// </summary>
    private static LogicalCombinationOf<IOWLClass>? GetChildTemplates(IOWLClassExpression classExpression,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        while (true)
            switch (classExpression)
            {
                case IOWLClass owlClass:
                    if (owlClass.DetermineParsedClassType(
                            basicKimLibReasoner: basicKimLibReasoner,
                            ontology: immutableOntology) is not ParsedClass.ParsedClassType
                        .ParsedTemplateInstance)
                        return null;

                    return new SingleElement<IOWLClass>(owlClass);

                // A union qualifies only when it is non-empty and every operand is a named
                // template instance class; otherwise the filler is not treated as a link.
                case IOWLObjectUnionOf owlObjectUnionOf when !IsUnionOfTemplates(
                    owlObjectUnionOf,
                    basicKimLibReasoner,
                    immutableOntology):
                    return null;

                case IOWLObjectUnionOf owlObjectUnionOf:
                    return LogicalCombinationOfUtil.FromClassExpression(owlObjectUnionOf);

                // An intersection with exactly one class or union operand is replaced by that
                // operand and the loop runs again, so nested wrappers are peeled one level per
                // pass.
                case IOWLObjectIntersectionOf owlObjectIntersectionOf
                    when owlObjectIntersectionOf.Operands.Count(op =>
                             op is IOWLClass or IOWLObjectUnionOf) == 1
                         && owlObjectIntersectionOf.Operands.SingleOrDefault(op =>
                             op is IOWLClass or IOWLObjectUnionOf) is
                        { } next:
                    classExpression = next;
                    break;

                // Intersections with no class or union operand, or with several, are left to the
                // other handling.
                case IOWLObjectIntersectionOf _:
                    return null;

                // Any other filler kind, such as a oneOf or a nested restriction, aborts the
                // parse.
                default:
                    throw new UnusableKimException(
                        $"The given filler {classExpression} for determining possible linked templates is not supported");
            }

        bool IsUnionOfTemplates(
            IOWLObjectUnionOf owlObjectUnionOf,
            BasicKimLibReasoner o,
            ImmutableOntology p)
        {
            return owlObjectUnionOf.Operands.Any() && owlObjectUnionOf.Operands.All(op =>
                ParseClassExpressionIsTemplate(op, p, o));
        }
    }

    /// <summary>
    /// If there is already a ParseResult for the given restriction, returns the existing, if there is none returns a new resulting constraint
    /// </summary>
    /// <param name="parsedClass">Will be used in the results</param>
    /// <param name="restriction"></param>
    /// <param name="parseResults"></param>
    /// <param name="immutableOntology"></param>
    /// <param name="basicKimLibReasoner"></param>
    /// <returns></returns>
    /// <exception cref="UnsupportedFeatureException"></exception>
    private static ObjectProperty GetParseResult(
        OwlClassParseResult parsedClass,
        IOWLRestriction restriction,
        IDictionary<IOWLPropertyExpression, ObjectProperty> parseResults,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        // Only named object properties are accepted; any other property expression throws before
        // anything is recorded.
        if (restriction.PropertyExpression is not IOWLObjectProperty objectProp)
            throw new UnsupportedFeatureException(
                $"Processing an IOWLRestriction with PropertyExpression {restriction.PropertyExpression}.");

        // Reuses the existing entry, so later restrictions on the same property add to the same
        // constraints.
        if (parseResults.TryGetValue(restriction.PropertyExpression, out var parseResult))
            return parseResult;

        var constraint = new ObjectProperty(
            parsedClass,
            objectProp,
            immutableOntology,
            basicKimLibReasoner);

        parseResults.Add(restriction.PropertyExpression, constraint);

        return constraint;
    }

    private static ObjectProperty? NarrowSubProperty(
        ObjectProperty property,
        IOWLObjectProperty iowlSubProperty,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        // The classes the sub property's range guarantees: the range itself, its super classes and
        // owl:Thing.
        var mostSpecificRange = ObtainMostSpecificRange(iowlSubProperty, immutableOntology, basicKimLibReasoner);
        var owlThing = immutableOntology.GetClassInSignature(OWL2.Thing.Iri()).Required();
        var mostSpecificRanges = basicKimLibReasoner.GetSuperClasses(mostSpecificRange, false)
            .Append(mostSpecificRange)
            .AddIfMissing(owlThing).ToList();

        // Returning null lets CalculateSubProperties drop the sub property; CanParseSubProperty
        // already ran the same test.
        if (!property.TypeConstraint.LogicalCombinationOf.IsSatisfiedWith(mostSpecificRanges))
            return null;

        var typeConstraint = new ObjectPropertyTypeConstraint();

        // Keeps only those classes of the parent's type constraint that
        // IsCoveredBySubPropertyRanges accepts. If nothing is left, the sub property is unusable
        // and an exception is thrown.
        var narrowed =
            property.TypeConstraint.LogicalCombinationOf.Filter(IsCoveredBySubPropertyRanges,
                mostSpecificRange);


        if (narrowed != null)
            typeConstraint.Add(narrowed);
        else
            throw new UnsupportedFeatureException(
                $"Could not generate down sub property {iowlSubProperty.Iri} - type constraints can be satisfied, but resulting narrowing them to the sub property range results in an empty constraint.");

        var cardinalityConstraint =
            new ObjectPropertyCardinalityConstraint();
        // Each cardinality combination is filtered the same way. A combination that keeps
        // something gets the parent's minimum and maximum, looked up by its original key; one that
        // keeps nothing is dropped.
        foreach (var (key, lco) in property.CardinalityConstraints.ConstrainedCombinations.Select(lco =>
                     (lco, lco.Filter(IsCoveredBySubPropertyRanges,
                         mostSpecificRange))))
            if (lco != null)
            {
                var (min, max) = property.CardinalityConstraints.GetBounds(key);
                cardinalityConstraint.Add(lco, min, max);
            }

        // The sub property keeps the parent's class, value constraint and one-of constraint. It
        // starts with no restrictions, linked templates or anonymous instances of its own.
        var result =
            new ObjectProperty(
                property.ForClass,
                iowlSubProperty,
                immutableOntology,
                basicKimLibReasoner)
            {
                TypeConstraint = typeConstraint, ValueConstraint = property.ValueConstraint,
                CardinalityConstraints = cardinalityConstraint, OneOfConstraint = property.OneOfConstraint
            };
        CalculateSubProperties(result, immutableOntology, basicKimLibReasoner);
        return result;

        // Accepts a class that is owl:Thing, or is the most specific range, or a super class of
        // it, of the sub property or any of its own sub properties. Example: with Pump under
        // Device and a sub property ranging over Pump, Device and Pump pass but an unrelated Fan
        // does not.
        bool IsCoveredBySubPropertyRanges(IOWLClass lcc)
        {
            var ranges = basicKimLibReasoner
                .GetSubObjectProperties(iowlSubProperty, false)
                .AddIfMissing(iowlSubProperty)
                .ToList()
                .Select(sp => ObtainMostSpecificRange(sp, immutableOntology, basicKimLibReasoner))
                .ToList();
            // The ToList snapshot is needed; without it AddRange would enumerate the list it is
            // growing.
            ranges.AddRange(ranges.SelectMany(c => basicKimLibReasoner.GetSuperClasses(c, false)).ToList());
            return ranges.AddIfMissing(owlThing).Contains(lcc);
        }
    }

    /// <summary>
    /// The same satisfiability test NarrowSubProperty starts with, used here as a filter before
    /// narrowing.
    /// </summary>
    private static bool CanParseSubProperty(
        ObjectProperty property,
        IOWLObjectProperty subProperty,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        var mostSpecificRange =
            ObtainMostSpecificRange(subProperty, immutableOntology, basicKimLibReasoner);
        var mostSpecificRanges = basicKimLibReasoner.GetSuperClasses(mostSpecificRange, false)
            .Append(mostSpecificRange).ToList();
        // owl:Thing is added only when no class in the list already has its IRI.
        if (mostSpecificRanges.All(owlClass =>
                owlClass.Iri != OWL2.Thing.Iri()))
            mostSpecificRanges.Add(immutableOntology.GetClassInSignature(OWL2.Thing.Iri()).Required());
        return property.TypeConstraint.LogicalCombinationOf.IsSatisfiedWith(mostSpecificRanges);
    }

    /// <summary>
    /// The filler always becomes part of the type constraint, whether or not it was also recorded
    /// as a referred template; the result of that attempt is not used.
    /// </summary>
    private void Process(
        IOWLObjectAllValuesFrom owlObjectAllValuesFrom,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        TryProcessAsReferredToTemplate(owlObjectAllValuesFrom, immutableOntology, basicKimLibReasoner);
        TypeConstraint.Add(owlObjectAllValuesFrom.Filler);
    }

    /// <summary>
    /// Tries the anonymous and one-of readings first. Only when neither applies is the filler
    /// recorded as a cardinality constraint.
    /// </summary>
    private void Process(
        IOWLObjectSomeValuesFrom owlObjectSomeValuesFrom,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        if (TryProcessAsAnonymous(owlObjectSomeValuesFrom, immutableOntology) ==
            ProcessRestrictionResult.ProcessedAsAnonymous)
            return;

        if (TryProcessAsOneOf(owlObjectSomeValuesFrom, basicKimLibReasoner))
            return;

        // Recorded as a minimum of 1, the same call the min cardinality case makes.
        CardinalityConstraints.Add(owlObjectSomeValuesFrom.Filler, 1);
    }

    /// <summary>
    /// Entry point for quantified restrictions: it rejects data restrictions, skips one already
    /// recorded, stores it, then dispatches on its kind. Only this overload records and
    /// de-duplicates, so the specific overloads are reached through it.
    /// </summary>
    private void Process(
        IOWLQuantifiedRestriction<IOWLPropertyRange> quantifiedRestriction,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        if (quantifiedRestriction is not IOWLQuantifiedObjectRestriction
            owlQuantifiedObjectRestriction)
            throw new UnsupportedFeatureException(
                "Processing an IOWLQuantifiedRestriction<IOWLPropertyRange> that is not an IOWLQuantifiedObjectRestriction.");

        // Uses Equals on the restriction, so a restriction present in both inputs of Join is
        // applied once.
        if (OWLRestrictions.Any(rest => rest.Equals(quantifiedRestriction)))
            return;

        OWLRestrictions.Add(owlQuantifiedObjectRestriction);
        switch (owlQuantifiedObjectRestriction)
        {
            case IOWLObjectAllValuesFrom owlObjectAllValuesFrom:
                Process(owlObjectAllValuesFrom, immutableOntology, basicKimLibReasoner);
                return;

            case IOWLObjectSomeValuesFrom owlObjectSomeValuesFrom:
                Process(owlObjectSomeValuesFrom, immutableOntology, basicKimLibReasoner);
                return;

            case IOWLObjectCardinalityRestriction owlObjectCardinalityRestriction:
                Process(owlObjectCardinalityRestriction, immutableOntology, basicKimLibReasoner);
                return;

            default:
                throw new UnsupportedFeatureException(
                    $"IOWLQuantifiedDataRestriction quantifiedDataRestriction {quantifiedRestriction}.");
        }
    }

    /// <summary>
    /// Has-value restrictions only add a value constraint; they never touch the type or cardinality
    /// constraints.
    /// </summary>
    private void Process(
        IOWLHasValueRestriction<IOWLObject> hasValueRestriction,
        ImmutableOntology immutableOntology)
    {
        if (hasValueRestriction is not IOWLObjectHasValue owlObjectHasValue)
            throw new UnsupportedFeatureException(
                "Processing an IOWLHasValueRestriction<IOWLObject> that is not an IOWLObjectHasValue.");

        if (OWLRestrictions.Any(rest => rest.Equals(hasValueRestriction)))
            return;

        OWLRestrictions.Add(owlObjectHasValue);
        ValueConstraint.ParseAndAdd(owlObjectHasValue);

        // ReSharper disable once SuggestBaseTypeForParameter
    }

    private static bool ParseClassExpressionIsTemplate(
        IOWLObject owlObject,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        return owlObject is IOWLClass child &&
               child.DetermineParsedClassType(
                   basicKimLibReasoner: basicKimLibReasoner,
                   ontology: immutableOntology) is ParsedClass.ParsedClassType.ParsedTemplateInstance;
    }

    /// <summary>
    /// Returns true whenever a some-values-from filler is a oneOf, an empty one included, so the
    /// caller then records no cardinality for it.
    /// </summary>
    private bool TryProcessAsOneOf<TOwlRestriction>(
        TOwlRestriction owlQuantifiedObjectRestriction,
        BasicKimLibReasoner basicKimLibReasoner)
        where TOwlRestriction : IHasFiller<IOWLClassExpression>, IOWLQuantifiedObjectRestriction
    {
        if (owlQuantifiedObjectRestriction is not IOWLObjectSomeValuesFrom objectSomeValuesFrom)
            return false;

        if (objectSomeValuesFrom.Filler is not IOWLObjectOneOf owlObjectOneOf)
            return false;

        // Note currently we can default to OWL:NamedIndividual, if we explicitly have ... someValues ... only
        // However currently I dont know how to check for it because it would either indicate an empty oneOf (nonsense)
        // Or it would be a anonymous - temp var?
        if (!owlObjectOneOf.Operands.Any())
            return true;

        // Each listed individual is parsed into OneOfConstraint.
        foreach (var namedIndividual in owlObjectOneOf.Operands)
            OneOfConstraint.ParseAndAdd(namedIndividual);

        return true;
    }

    /// <summary>
    /// Recognizes an all-values-from filler that is a template instance class, or a union of only
    /// such classes, and records one Refer link per class.
    /// </summary>
    private ProcessRestrictionResult TryProcessAsReferredToTemplate(
        IOWLObjectAllValuesFrom owlObjectAllValuesFrom,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        if (owlObjectAllValuesFrom.Filler is IOWLClass targetClass &&
            targetClass.DetermineParsedClassType(
                basicKimLibReasoner: basicKimLibReasoner,
                ontology: immutableOntology) is ParsedClass.ParsedClassType.ParsedTemplateInstance)
        {
            linkedChildTemplates.Add(new LinkedTemplate(new SingleElement<IOWLClass>(targetClass),
                LinkedTemplate.LinkedTemplateRequirement.Refer));
            return ProcessRestrictionResult.ProcessedAsLinkedTemplate;
        }

        // For a union, every operand must be a single template instance class. One non-template
        // operand makes the whole filler fall through with nothing recorded.
        if (LogicalCombinationOfUtil.FromClassExpression(owlObjectAllValuesFrom.Filler) is OrLogicalCombinationOf<
                IOWLClass>
            owlClassOrLogicalCombinationOf &&
            owlClassOrLogicalCombinationOf.Operands.All(logicalCombinationOf =>
                logicalCombinationOf is SingleElement<IOWLClass> singleElement &&
                singleElement.Element.DetermineParsedClassType(
                    basicKimLibReasoner: basicKimLibReasoner,
                    ontology: immutableOntology) is ParsedClass.ParsedClassType.ParsedTemplateInstance))
        {
            foreach (var logicalCombinationOf in owlClassOrLogicalCombinationOf.Operands)
                linkedChildTemplates.Add(new LinkedTemplate(logicalCombinationOf,
                    LinkedTemplate.LinkedTemplateRequirement.Refer));
            return ProcessRestrictionResult.ProcessedAsLinkedTemplate;
        }


        return ProcessRestrictionResult.NotProcessed;
    }

    /// <summary>
    /// Only exact and max cardinalities can describe child templates; min cardinalities always
    /// become plain bounds.
    /// </summary>
    private ProcessRestrictionResult TryProcessAsChildTemplate(
        IOWLObjectCardinalityRestriction owlObjectCardinalityRestriction,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        if (owlObjectCardinalityRestriction is not IOWLObjectExactCardinality
            and not IOWLObjectMaxCardinality)
            return ProcessRestrictionResult.NotProcessed;

        var childTemplates = GetChildTemplates(
            owlObjectCardinalityRestriction.Filler,
            immutableOntology,
            basicKimLibReasoner);
        if (childTemplates == null)
            return ProcessRestrictionResult.NotProcessed;

        // The LinkedTemplate constructor throws for a max cardinality above 1, so such a
        // restriction on template classes fails here instead of becoming a bound. Example: exactly
        // 2 of a template gives MandatoryChild, max 1 gives OptionalChild, and max 2 throws.
        AddLinkedChildTemplate(new LinkedTemplate(owlObjectCardinalityRestriction, childTemplates));
        return ProcessRestrictionResult.ProcessedAsLinkedTemplate;
    }

    /// <summary>
    /// Merges with an existing MandatoryChild or OptionalChild link whose combination compares
    /// equal by ==; Refer links never merge. SingleOrDefault needs at most one match, which holds
    /// because a match is never added again.
    /// </summary>
    private void AddLinkedChildTemplate(LinkedTemplate linkedTemplate)
    {
        var existingLinkedTemplate = linkedChildTemplates.SingleOrDefault(lct =>
            lct.Requirement is LinkedTemplate.LinkedTemplateRequirement.MandatoryChild or LinkedTemplate.LinkedTemplateRequirement.OptionalChild &&
            lct.LogicalCombinationOf == linkedTemplate.LogicalCombinationOf);
        if (existingLinkedTemplate == null)
        {
            linkedChildTemplates.Add(linkedTemplate);
            return;
        }

        // The existing requirement stays. Only a missing name or cardinality is filled from the
        // newcomer, so the first value seen wins.
        existingLinkedTemplate.Name ??= linkedTemplate.Name;
        existingLinkedTemplate.Cardinality ??= linkedTemplate.Cardinality;
    }

    /// <summary>
    /// Exact cardinality tries the child template reading, then the anonymous reading, before it
    /// becomes fixed bounds. Min always becomes a lower bound, and max tries the child template
    /// reading before it becomes an upper bound.
    /// </summary>
    private void Process(
        IOWLObjectCardinalityRestriction owlObjectCardinalityRestriction,
        ImmutableOntology immutableOntology,
        BasicKimLibReasoner basicKimLibReasoner)
    {
        switch (owlObjectCardinalityRestriction)
        {
            case IOWLObjectExactCardinality owlObjectExactCardinality:
                if (TryProcessAsChildTemplate(owlObjectExactCardinality, immutableOntology, basicKimLibReasoner)
                    is ProcessRestrictionResult.ProcessedAsLinkedTemplate
                    or ProcessRestrictionResult.ProcessedAsAnonymous)
                    break;
                if (TryProcessAsAnonymous(owlObjectExactCardinality, immutableOntology) == ProcessRestrictionResult
                        .ProcessedAsAnonymous)
                    break;

                // Exact n becomes minimum n and maximum n.
                CardinalityConstraints.Add(
                    owlObjectExactCardinality.Filler,
                    owlObjectExactCardinality.Cardinality,
                    owlObjectExactCardinality.Cardinality);
                break;

            case IOWLObjectMinCardinality owlObjectMinCardinality:
                CardinalityConstraints.Add(
                    owlObjectMinCardinality.Filler,
                    owlObjectMinCardinality.Cardinality);
                break;

            case IOWLObjectMaxCardinality owlObjectMaxCardinality:
                var parseResult = TryProcessAsChildTemplate(owlObjectMaxCardinality, immutableOntology,
                    basicKimLibReasoner);
                // Without a child template, only the maximum is recorded and the lower bound stays
                // null.
                if (parseResult != ProcessRestrictionResult.ProcessedAsLinkedTemplate &&
                    parseResult != ProcessRestrictionResult.ProcessedAsAnonymous)
                    // While rendering templates for markdown the max 1 cardinality must be supported, since it is implied anyway we may use the implied cardinality for the child relation
                    CardinalityConstraints.Add(owlObjectMaxCardinality.Filler, null,
                        owlObjectMaxCardinality.Cardinality);

                break;
        }
    }
}
