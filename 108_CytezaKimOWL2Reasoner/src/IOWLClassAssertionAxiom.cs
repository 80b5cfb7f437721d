/*
 * Axiom asserting that an individual belongs to a class expression.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLClassAssertionAxiom : IOWLIndividualAxiom
    {
        IOWLIndividual Individual { get; }
        IOWLClassExpression ClassExpression { get; }
    }
}
