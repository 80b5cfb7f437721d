/*
 * Record holding a yes/no annotation, readable as a typed bool or through the untyped interface.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations
{
    public record RuntimeKimBoolAnnotation(Iri SubjectIri, Iri PropertyIri, bool Value) : IRuntimeKimAnnotation<bool>, IRuntimeKimAnnotation
    {
        /// <summary>
        /// Boxes the flag so untyped callers receive it as an object.
        /// </summary>
        object IRuntimeKimAnnotation.Value => Value;
    }
}
