/*
 * Cardinality constraint for data properties whose fillers are data ranges, converted by
 * LogicalCombinationOfUtil.FromDataRange into combinations of datatypes; bound storage and merging
 * come from the base class.
 */
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;

using Cyteza.Kim.KimParsing.Util;
using Cyteza.Kim.OWL2Reasoner;

public class DataPropertyCardinalityConstraint : CardinalityConstraint<IOWLDataRange, IOWLDatatype>
{
    public DataPropertyCardinalityConstraint()
        : base(LogicalCombinationOfUtil.FromDataRange)
    {
    }

    private DataPropertyCardinalityConstraint(Dictionary<Common.LogicalCombinationOf.LogicalCombinationOf<IOWLDatatype>, Bounds> bounds)
        : base(LogicalCombinationOfUtil.FromDataRange, bounds)
    {
    }

    public override bool Satisfies(IOWLIndividual individual)
        => throw new NotImplementedException();
}
