/*
 * Pairs a subject IRI and a property IRI with a double. Record equality compares all three, and
 * because it uses Equals, NaN matches NaN.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations;

/// <summary>
/// Stores a CYTEZA IRI with an annotation of a type double.
/// </summary>
public record RuntimeKimDoubleAnnotation(Iri SubjectIri, Iri PropertyIri, double Value)
    : IRuntimeKimAnnotation<double>
{
    /// <summary>
    /// Each untyped read boxes the double anew, so unbox it as double.
    /// </summary>
    object IRuntimeKimAnnotation.Value => Value;
}
