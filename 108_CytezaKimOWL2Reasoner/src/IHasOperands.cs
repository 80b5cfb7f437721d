/*
 * Covariant accessor for an expression's operands as a read-only collection of OWL objects.
 */
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasOperands<out TOperand> where TOperand : IOWLObject
    {
        IReadOnlyCollection<TOperand> Operands { get; }
    }
}
