/*
 * Contract for objects that feed IRIs to a caller-supplied Action callback.
 */
using Cyteza.Kim.Common.Rfc3987;
using System;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IAcceptsIriVisitor
    {
        void Accept(Action<Iri> visitor);
    }
}
