/*
 * Base of the OWL object model: each object exposes signature lookups, anonymity flags and flags
 * for top and bottom entities.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLObject : IHasClassesInSignature, IHasIndividualsInSignature, IHasObjectPropertiesInSignature, IIsAnonymous
    {
        bool IsTopEntity { get; }
        bool IsBottomEntity { get; }
    }
}
