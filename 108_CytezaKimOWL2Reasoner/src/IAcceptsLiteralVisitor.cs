/*
 * Contract for objects that feed literals to a caller-supplied Action callback.
 */
using System;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IAcceptsLiteralVisitor
    {
        void Accept(Action<IOWLLiteral> literalVisitor);
    }
}
