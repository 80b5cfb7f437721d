/*
 * Date-and-time annotation record that is readable as a typed DateTime or through the untyped
 * annotation interface.
 */
using System;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations
{
    public record RuntimeKimDateTimeAnnotation(Iri SubjectIri, Iri PropertyIri, DateTime Value) : IRuntimeKimAnnotation<DateTime>, IRuntimeKimAnnotation
    {
        /// <summary>
        /// Boxes the DateTime struct, so untyped callers get a copy of the stored value.
        /// </summary>
        object IRuntimeKimAnnotation.Value => Value;
    }
}
