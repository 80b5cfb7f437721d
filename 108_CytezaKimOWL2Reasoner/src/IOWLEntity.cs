/*
 * An entity is a primitive OWL object identified by an IRI.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IOWLEntity : IOWLPrimitive
    {
        Iri Iri { get; }
    }
}
