/*
 * Builds a data property's type constraint as a conjunction of datatype combinations. Each data
 * range is converted by LogicalCombinationOfUtil.FromDataRange and added; the first one replaces
 * the Undefined value, and each later one is ANDed with it.
 */
namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;
using Cyteza.Kim.OWL2Reasoner;
using Common.LogicalCombinationOf;
using Util;

public class DataPropertyTypeConstraint : TypeConstraint<IOWLDataRange, IOWLDatatype>
{
    public override void Add(IOWLDataRange additionalConstraint)
    {
        var logicalCombinationOf = LogicalCombinationOfUtil.FromDataRange(additionalConstraint);
        this.Add(logicalCombinationOf);
    }

    public override void Add(LogicalCombinationOf<IOWLDatatype> otherLogicalCombinationOf)
    {
        // An Undefined value counts as no constraint yet, so the first combination is taken as is.
        if (this.LogicalCombinationOf is Undefined<IOWLDatatype>)
        {
            this.LogicalCombinationOf = otherLogicalCombinationOf;
        }
        else
        {
            // Example: the current value A, then adding B gives Flatten(And(A, B)); adding C after
            // that wraps that result with C the same way.
            var tmp = new AndLogicalCombinationOf<IOWLDatatype>(
                new List<LogicalCombinationOf<IOWLDatatype>> { this.LogicalCombinationOf, otherLogicalCombinationOf });
            this.LogicalCombinationOf = LogicalCombinationOf<IOWLDatatype>.Flatten(tmp);
        }
    }
}
