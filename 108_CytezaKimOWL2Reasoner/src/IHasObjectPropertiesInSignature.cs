/*
 * Exposes the object properties in an object's signature as a sequence, plus a lookup by IRI.
 */
using Cyteza.Kim.Common.Rfc3987;
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasObjectPropertiesInSignature
    {
        IEnumerable<IOWLObjectProperty> ObjectPropertiesInSignature { get; }
        IOWLObjectProperty GetObjectPropertyInSignature(Iri iri);
    }
}
