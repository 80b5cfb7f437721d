using System.Collections.Generic;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.Util;
using Cyteza.Kim.OWL2Reasoner;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints
{
    public class ObjectPropertyCardinalityConstraint : CardinalityConstraint<IOWLClassExpression, IOWLClass>
    {
        public ObjectPropertyCardinalityConstraint() : base(LogicalCombinationOfUtil.FromClassExpression) { }

        private ObjectPropertyCardinalityConstraint(Dictionary<LogicalCombinationOf<IOWLClass>, Bounds> bounds)
            : base(LogicalCombinationOfUtil.FromClassExpression, bounds) { }

        /// <summary>
        /// Whether the individual, as the one value of the property, keeps within the bounds: each
        /// constrained combination allows exactly one value.
        /// </summary>
        public override bool Satisfies(IOWLIndividual individual) =>
            individual != null && ConstrainedCombinations.All(combination =>
            {
                var (lowerBound, upperBound) = GetBounds(combination);
                return (lowerBound ?? 0) <= 1 && (upperBound ?? 1) >= 1;
            });
    }
}
