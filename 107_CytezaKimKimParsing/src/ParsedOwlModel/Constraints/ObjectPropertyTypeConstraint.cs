/*
 * Builds an object property's type constraint by intersecting class expressions. Each added
 * expression becomes a LogicalCombinationOf of classes and is combined by And with what was
 * already there.
 */
using System.Collections.Generic;
using Cyteza.Kim.KimParsing.Util;
using Cyteza.Kim.OWL2Reasoner;
using Cyteza.Kim.Common.LogicalCombinationOf;

namespace Cyteza.Kim.KimParsing.ParsedOwlModel.Constraints
{
    public class ObjectPropertyTypeConstraint : TypeConstraint<IOWLClassExpression, IOWLClass>
    {
        /// <summary>
        /// Ergänzt die LogicalCombinationOf-Struktur um argument Class Expression
        /// </summary>
        /// <param name="additionalConstraint">A class expression to add the the current definition</param>
        public override void Add(IOWLClassExpression additionalConstraint)
        {
            LogicalCombinationOf<IOWLClass> expression = LogicalCombinationOfUtil.FromClassExpression(additionalConstraint);
            this.Add(expression);
        }

        public override void Add(LogicalCombinationOf<IOWLClass> otherLogicalCombinationOf)
        {
            // The first addition replaces the Undefined placeholder set by TypeConstraint instead
            // of being And-ed with it.
            if (this.LogicalCombinationOf is Undefined<IOWLClass>) // neue Definition
            {
                this.LogicalCombinationOf = otherLogicalCombinationOf;
            }
            else
            {
                // Example: after adding A then B the result is And(A, B); adding C wraps that and
                // C in a new And, which Flatten then processes.
                var andLogicalCombinationOf = new AndLogicalCombinationOf<IOWLClass>(
                    new List<LogicalCombinationOf<IOWLClass>> { LogicalCombinationOf, otherLogicalCombinationOf});

                this.LogicalCombinationOf = LogicalCombinationOf<IOWLClass>.Flatten(andLogicalCombinationOf);
            }
        }
    }
}
