/*
 * Restriction that carries a cardinality and a qualified flag; the uint type rules out negative
 * counts.
 */
namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLCardinalityRestriction<out T> : IOWLQuantifiedRestriction<T>
        where T : IOWLPropertyRange
    {
        uint Cardinality { get; }
        bool IsQualified { get; }
    }
}
