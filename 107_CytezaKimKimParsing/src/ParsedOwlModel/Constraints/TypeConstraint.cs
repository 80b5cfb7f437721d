using System.Collections.Generic;
using Cyteza.Kim.Common.LogicalCombinationOf;
using Cyteza.Kim.KimParsing.ParsedOwlModel.Interfaces;
using Cyteza.Kim.KimParsing.Exceptions;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints
{
    public abstract class TypeConstraint<TFiller, TTypeElement> : ITypeConstraint<TFiller, TTypeElement>
    {
        /// <summary>
        /// Ergänzt die LogicalCombinationOf-Struktur um argument Class Expression
        /// </summary>
        /// <param name="additionalConstraint">A class expression to add the the current definition</param>
        public abstract void Add(TFiller additionalConstraint);

        public abstract void Add(LogicalCombinationOf<TTypeElement> otherLogicalCombinationOf);

        public LogicalCombinationOf<TTypeElement> LogicalCombinationOf { get; protected set; }

        protected TypeConstraint()
        {
            this.LogicalCombinationOf = new Undefined<TTypeElement>();
        }

        /// <summary>
        /// Checks whether the current constraint is satisfied by the elements
        /// </summary>
        /// <param name="elementsToVerify">The elements to verify this constraint against</param>
        /// <returns></returns>
        public bool SatisfiesConstraint(IEnumerable<TTypeElement> elementsToVerify)
        {
            return LogicalCombinationOf.IsSatisfiedWith(elementsToVerify);
        }
    }
}
