/*
 * Restriction over a data property expression rather than an object property.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLDataRestriction : IOWLRestriction
    {
        IOWLDataPropertyExpression DataProperty { get; }
    }
}
