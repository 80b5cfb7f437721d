/*
 * Contract for objects that feed individuals to a caller-supplied Action callback.
 */
using System;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IAcceptsIndividualVisitor
    {
        void Accept(Action<IOWLIndividual> visitor);
    }
}
