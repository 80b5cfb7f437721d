/*
 * Exposes the classes in an object's signature as a read-only collection, plus a lookup by IRI.
 */
using Cyteza.Kim.Common.Rfc3987;
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasClassesInSignature
    {
        IReadOnlyCollection<IOWLClass> ClassesInSignature { get; }
        IOWLClass GetClassInSignature(Iri iri);
    }
}
