/*
 * Gives access to the identity object of the ontology that an object belongs to.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasOntologyIdentity
    {
        IOWLOntologyIdentity OntologyIdentity { get; }
    }
}
