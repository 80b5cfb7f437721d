/*
 * Pairs a subject IRI and a property IRI with a long, and record equality compares all three.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations;

/// <summary>
/// Stores a CYTEZA IRI with an annotation of a type long.
/// </summary>
public record RuntimeKimLongAnnotation(Iri SubjectIri, Iri PropertyIri, long Value)
    : IRuntimeKimAnnotation<long>
{
    /// <summary>
    /// Each untyped read boxes the long, so casting it to int throws.
    /// </summary>
    object IRuntimeKimAnnotation.Value => Value;
}
