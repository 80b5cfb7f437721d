/*
 * Covariant accessor for an object's domain, typed as some OWL object.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasDomain<out TOWLObject> where TOWLObject : IOWLObject
    {
        TOWLObject Domain { get; }
    }
}
