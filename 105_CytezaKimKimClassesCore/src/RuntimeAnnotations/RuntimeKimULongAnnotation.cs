/*
 * Pairs a subject IRI and a property IRI with an unsigned long, and record equality compares all
 * three.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations;

/// <summary>
/// Stores a CYTEZA IRI with an annotation of a type unsigned long.
/// </summary>
public record RuntimeKimULongAnnotation(Iri SubjectIri, Iri PropertyIri, ulong Value)
    : IRuntimeKimAnnotation<ulong>
{
    /// <summary>
    /// Untyped readers get a boxed ulong, not a long, so casts must match exactly.
    /// </summary>
    object IRuntimeKimAnnotation.Value => Value;
}
