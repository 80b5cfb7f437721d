/*
 * Pairs a subject IRI and a property IRI with a float. Record equality compares all three, and
 * because it uses Equals, NaN matches NaN.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations;

/// <summary>
/// Stores a CYTEZA IRI with an annotation of a type float.
/// </summary>
public record RuntimeKimFloatAnnotation(Iri SubjectIri, Iri PropertyIri, float Value)
    : IRuntimeKimAnnotation<float>
{
    /// <summary>
    /// Each untyped read boxes the float anew, and it unboxes only as float.
    /// </summary>
    object IRuntimeKimAnnotation.Value => Value;
}
