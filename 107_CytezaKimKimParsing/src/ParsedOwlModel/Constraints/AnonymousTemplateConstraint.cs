/*
 * Groups OWL has-value restrictions by property for each targeted class.
 * AddValueConstraintsForClass routes every restriction through the matching GetParseResult
 * overload, which finds or creates one constraint object per property, so several restrictions on
 * the same property build up in a single entry. The two resulting dictionaries, one for object
 * properties and one for data properties, are paired with the class in a record and appended to
 * the list. A restriction whose property expression is not a plain named property stops the whole
 * call with UnsupportedFeatureException.
 */
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;

using Cyteza.Kim.Common.Exceptions;
using Cyteza.Kim.OWL2Reasoner;

public class AnonymousTemplateConstraint
{
    /// <summary>
    /// Records are kept in call order and are never merged, so adding the same class twice gives
    /// two separate entries.
    /// </summary>
    private readonly List<OwlClassWithObjectAndDataPropertyConstraint> owlClassesWithObjectAndDataPropertyConstraints;

    public AnonymousTemplateConstraint()
    {
        this.owlClassesWithObjectAndDataPropertyConstraints =
            new List<OwlClassWithObjectAndDataPropertyConstraint>();
    }

    /// <summary>
    /// Exposes the live list as read-only, so records added after a caller reads it still show up
    /// through it.
    /// </summary>
    public IReadOnlyList<OwlClassWithObjectAndDataPropertyConstraint> PropertyValueConstraints => this.owlClassesWithObjectAndDataPropertyConstraints;

    /// <summary>
    /// Object restrictions are processed before data restrictions; if either throws, nothing is
    /// appended for this class.
    /// </summary>
    public void AddValueConstraintsForClass(
        IOWLClass targetedClass,
        IEnumerable<IOWLObjectHasValue> owlObjectHasValues,
        IEnumerable<IOWLDataHasValue> owlDataHasValues)
    {
        var objectPropertyValueConstraints =
            this.GetObjectPropertyValueConstraintForClass(targetedClass, owlObjectHasValues);

        var dataPropertyValueConstraints =
            this.GetDataPropertyValueConstraintForClass(targetedClass, owlDataHasValues);

        // Each call appends a fresh record, even when the dictionaries are empty because no
        // restriction qualified.
        this.owlClassesWithObjectAndDataPropertyConstraints.Add(
            new OwlClassWithObjectAndDataPropertyConstraint(
                targetedClass,
                objectPropertyValueConstraints,
                dataPropertyValueConstraints));
    }

    private Dictionary<IOWLObjectProperty, NamedIndividualValueConstraint> GetObjectPropertyValueConstraintForClass(
        IOWLClass owlClass,
        IEnumerable<IOWLObjectHasValue> hasValues)
    {
        var parseResults = new Dictionary<IOWLObjectProperty, NamedIndividualValueConstraint>();
        foreach (var restriction in hasValues)
        {
            // Restrictions whose value is not a named individual are skipped silently rather than
            // rejected, so they leave no entry for their property.
            if (restriction.Value is IOWLNamedIndividual)
            {
                // Find-or-create: two restrictions on the same property, say one with value A and
                // one with value B, share one NamedIndividualValueConstraint and call ParseAndAdd
                // on it twice.
                var parseResult = this.GetParseResult(restriction, parseResults);
                parseResult.ParseAndAdd(restriction);
            }
        }

        return parseResults;
    }

    private Dictionary<IOWLDataProperty, LiteralValueConstraint> GetDataPropertyValueConstraintForClass(
        IOWLClass owlClass,
        IEnumerable<IOWLDataHasValue> hasValues)
    {
        var parseResults = new Dictionary<IOWLDataProperty, LiteralValueConstraint>();
        foreach (var restriction in hasValues)
        {
            // Unlike the object case, every data restriction is passed on with no filter on its
            // value.
            var parseResult = this.GetParseResult(restriction, parseResults);
            parseResult.ParseAndAdd(restriction, null);
        }

        return parseResults;
    }

    private NamedIndividualValueConstraint GetParseResult(
        IOWLObjectHasValue restriction,
        IDictionary<IOWLObjectProperty, NamedIndividualValueConstraint> parseResults)
    {
        // Only a named object property can serve as a dictionary key here; any other property
        // expression ends the call.
        if (restriction.PropertyExpression is not IOWLObjectProperty objectProperty)
        {
            throw new UnsupportedFeatureException(
                $"IOWLObjectHasValue restriction with property expression {restriction.PropertyExpression}.");
        }

        // A new property is registered in the shared dictionary before it is returned, so later
        // restrictions on it find the same object.
        if (!parseResults.TryGetValue(objectProperty, out var parseResult))
        {
            parseResult = new NamedIndividualValueConstraint();
            parseResults.Add(objectProperty, parseResult);
        }

        return parseResult;
    }

    private LiteralValueConstraint GetParseResult(
        IOWLDataHasValue restriction,
        IDictionary<IOWLDataProperty, LiteralValueConstraint> parseResults)
    {
        // Only a named data property can serve as a dictionary key; any other property expression
        // ends the call.
        if (restriction.PropertyExpression is not IOWLDataProperty dataProperty)
        {
            throw new UnsupportedFeatureException(
                $"IOWLDataHasValue restriction with property expression {restriction.PropertyExpression}.");
        }

        if (!parseResults.TryGetValue(dataProperty, out var parseResult))
        {
            parseResult = new LiteralValueConstraint();
            parseResults.Add(dataProperty, parseResult);
        }

        return parseResult;
    }

    /// <summary>
    /// Pairs a class with its per-property value constraints; the dictionaries are the ones built
    /// during the add call.
    /// </summary>
    public record OwlClassWithObjectAndDataPropertyConstraint(
        IOWLClass OwlClass,
        IReadOnlyDictionary<IOWLObjectProperty, NamedIndividualValueConstraint> ObjectPropertiesWithConstraint,
        IReadOnlyDictionary<IOWLDataProperty, LiteralValueConstraint> DataPropertiesWithConstraint)
    {
    }
}
