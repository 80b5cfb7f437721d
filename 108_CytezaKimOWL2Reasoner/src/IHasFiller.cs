/*
 * Covariant accessor for a restriction's filler, typed as some OWL object.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasFiller<out T> where T : IOWLObject
    {
        T Filler { get; }
    }
}
