/*
 * Holds a sequence of type combinations, each paired with optional lower and upper count bounds,
 * exactly as supplied at construction.
 */
using System;
using System.Collections.Generic;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints;

namespace Cyteza.Kim.KimClassesCore.RuntimeClasses
{
    public class GranularCardinalityConstraint
    {
        public GranularCardinalityConstraint(IEnumerable<(LogicalCombinationOf<Type> typecombination, uint? lowerbound, uint? upperbound)> typeInformation)
        {
            // Stored by reference, not copied, so later changes to the source show through
            // TypeInformation.
            TypeInformation = typeInformation;
        }
        public IEnumerable<(LogicalCombinationOf<Type> typecombination, uint? lowerbound, uint? upperbound)> TypeInformation { get; }
    }
}
