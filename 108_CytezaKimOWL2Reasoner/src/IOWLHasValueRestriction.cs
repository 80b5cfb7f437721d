/*
 * Restriction whose filler is a single given value, which is also exposed as Value.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLHasValueRestriction<out T> : IOWLRestriction, IHasFiller<T>
        where T : IOWLObject
    {
        T Value { get; }
    }
}
