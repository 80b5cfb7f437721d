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
    }
}
