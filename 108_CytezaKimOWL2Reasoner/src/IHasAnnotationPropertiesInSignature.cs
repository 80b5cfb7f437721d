/*
 * Exposes the annotation properties in an object's signature, both as a sequence and through a
 * lookup by IRI.
 */
using Cyteza.Kim.Common.Rfc3987;
using System.Collections.Generic;

namespace Cyteza.Kim.OWL2Reasoner
{
    public interface IHasAnnotationPropertiesInSignature
    {
        IEnumerable<IOWLAnnotationProperty> AnnotationPropertiesInSignature { get; }
        IOWLAnnotationProperty GetAnnotationPropertyInSignature(Iri iri);
    }
}
