/*
 * Covariant accessor for an axiom's object, typed as some OWL object.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasObject<out TObject> where TObject : IOWLObject
    {
        TObject Object { get; }
    }
}
