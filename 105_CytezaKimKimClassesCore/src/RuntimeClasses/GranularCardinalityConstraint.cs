using System;
using System.Collections.Generic;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;

namespace Cyteza.Kim.KimClassesCore.RuntimeClasses
{
    public class GranularCardinalityConstraint
    {
        public GranularCardinalityConstraint(IEnumerable<(LogicalCombinationOf<Type>, uint?, uint?)> typeInformation)
        {
            TypeInformation = typeInformation;
        }
        public IEnumerable<(LogicalCombinationOf<Type>, uint?, uint?)> TypeInformation { get; }
    }
}
