/*
 * Covariant accessor for an axiom's subject, typed as some OWL object.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasSubject<out TSubject> where TSubject : IOWLObject
    {
        TSubject Subject { get; }
    }
}
