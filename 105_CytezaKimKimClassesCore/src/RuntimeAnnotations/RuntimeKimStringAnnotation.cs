/*
 * Pairs a subject IRI and a property IRI with a string, and record equality compares all three.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations;

/// <summary>
/// Stores a CYTEZA IRI with an annotation of a type string.
/// </summary>
public record RuntimeKimStringAnnotation(Iri SubjectIri, Iri PropertyIri, string Value)
    : IRuntimeKimAnnotation<string>
{
    /// <summary>
    /// The string reference is handed out unchanged, with no boxing.
    /// </summary>
    object IRuntimeKimAnnotation.Value => Value;
}
