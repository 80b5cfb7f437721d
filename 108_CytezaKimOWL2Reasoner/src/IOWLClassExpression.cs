/*
 * Class expression usable as a property range, with flags for owl:Thing and owl:Nothing.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLClassExpression : IOWLPropertyRange
    {
        bool IsOWLThing { get; }
        bool IsOWLNothing { get; }
    }
}
