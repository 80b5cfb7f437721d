/*
 * Covariant accessor for the property an object refers to, typed as some OWL object.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasProperty<out TProperty> where TProperty : IOWLObject
    {
        TProperty Property { get; }
    }
}
