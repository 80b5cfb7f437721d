using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Properties;

public partial class ObjectProperty
{
    /// <summary>
    /// A restriction whose filler is the intersection of one class with has-value restrictions defines
    /// an anonymous instance of that class with those values: it is kept as an anonymous template
    /// instance rather than as a type or cardinality constraint.
    /// </summary>
    private ProcessRestrictionResult TryProcessAsAnonymous(
        IHasFiller<IOWLClassExpression> restriction,
        ImmutableOntology immutableOntology)
    {
        if (restriction.Filler is not IOWLObjectIntersectionOf intersection)
            return ProcessRestrictionResult.NotProcessed;

        var classes = intersection.Operands.OfType<IOWLClass>().ToList();
        var objectHasValues = intersection.Operands.OfType<IOWLObjectHasValue>().ToList();
        var dataHasValues = intersection.Operands.OfType<IOWLDataHasValue>().ToList();
        if (classes.Count != 1 || objectHasValues.Count + dataHasValues.Count == 0
            || immutableOntology.GetClassInSignature(classes[0].Iri) is null)
            return ProcessRestrictionResult.NotProcessed;

        ParsedAnonymousTemplateInstances.AddValueConstraintsForClass(classes[0], objectHasValues, dataHasValues);
        return ProcessRestrictionResult.ProcessedAsAnonymous;
    }
}
