/*
 * Covariant accessor for an object's range, typed as some OWL object.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasRange<out TOWLObject> where TOWLObject : IOWLObject
    {
        TOWLObject Range { get; }
    }
}
