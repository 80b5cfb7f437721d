/*
 * Turns a parsed data or object property into a RuntimeKimProperty. The result carries the
 * property's IRI and name, a cardinality range for each type combination, the allowed runtime
 * types, and the CLR type of the matching C# property on the given class. Both public overloads
 * take the same steps. OWL types are converted leaf by leaf through
 * RuntimeKimtypeCombinationConverter.ConvertToRuntimeTypes.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimClassesCore.Helpers;
using Cyteza.Kim.KimClassesCore.RuntimeClasses;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;

namespace Cyteza.Kim.KimClassesCore.Converters;

public static class RuntimeKimPropertyConverter
{
    /// <summary>
    /// The CLR type comes from reflection: ReflectionHelpers.GetPropertyForUri must find a member
    /// of kimTypeOfParsedClass mapped to the property's IRI before PropertyType can be read.
    /// </summary>
    public static RuntimeKimProperty DeterminePropertiesByRestrictions(DataProperty dataProperty, Type kimTypeOfParsedClass)
    {
        return new RuntimeKimProperty(dataProperty.ForPropertyExpression.Iri, dataProperty.PropertyName, ConvertCardinalityConstraintToGranularCardinalityConstraint(dataProperty.CardinalityConstraints), dataProperty.TypeConstraint.LogicalCombinationOf.Transform(RuntimeKimtypeCombinationConverter.ConvertToRuntimeTypes), ReflectionHelpers.GetPropertyForUri(dataProperty.ForPropertyExpression.Iri, kimTypeOfParsedClass).PropertyType);
    }

    public static RuntimeKimProperty DeterminePropertiesByRestrictions(ObjectProperty objectProperty, Type kimTypeOfParsedClass)
    {
        return new RuntimeKimProperty(objectProperty.ForPropertyExpression.Iri, objectProperty.PropertyName, ConvertCardinalityConstraintToGranularCardinalityConstraint(objectProperty.CardinalityConstraints), objectProperty.TypeConstraint.LogicalCombinationOf.Transform(RuntimeKimtypeCombinationConverter.ConvertToRuntimeTypes), ReflectionHelpers.GetPropertyForUri(objectProperty.ForPropertyExpression.Iri, kimTypeOfParsedClass).PropertyType);
    }

    /// <summary>
    /// Builds one tuple per constrained combination, holding the combination converted to runtime
    /// types plus the lower and upper bound that GetBounds reports for that same combination, so
    /// the bounds stay paired with their types.
    /// </summary>
    private static GranularCardinalityConstraint ConvertCardinalityConstraintToGranularCardinalityConstraint<TFiller, TElement>(CardinalityConstraint<TFiller, TElement> cardinalityConstraint)
    {
        return new GranularCardinalityConstraint(cardinalityConstraint.ConstrainedCombinations.Select(logicalCombinationOf => {
            var bounds = cardinalityConstraint.GetBounds(logicalCombinationOf);
            return (logicalCombinationOf.Transform(RuntimeKimtypeCombinationConverter.ConvertToRuntimeTypes), bounds.lowerBound, bounds.upperBound);
        }));
    }
}
