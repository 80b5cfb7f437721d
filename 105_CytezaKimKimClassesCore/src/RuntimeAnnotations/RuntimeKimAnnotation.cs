/*
 * Untyped annotation that pairs subject and property IRIs with any value, compared by record
 * equality.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations
{
    public record RuntimeKimAnnotation(Iri SubjectIri, Iri PropertyIri, object Value) : IRuntimeKimAnnotation;
}
