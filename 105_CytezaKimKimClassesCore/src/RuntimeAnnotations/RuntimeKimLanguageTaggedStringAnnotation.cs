/*
 * Pairs a subject IRI and a property IRI with a language-tagged text value that is held through
 * its interface, so one object serves both typed and untyped readers.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Common.TaggedString.Interfaces;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations;

/// <summary>
/// Stores a CYTEZA IRI with an annotation of the LanguageTaggedString interface.
/// </summary>
public record RuntimeKimLanguageTaggedStringAnnotation(
    Iri SubjectIri, Iri PropertyIri, ILanguageTaggedString Value)
    : IRuntimeKimAnnotation<ILanguageTaggedString>
{
    /// <summary>
    /// The same reference is returned without boxing, so untyped readers see the identical object.
    /// </summary>
    object IRuntimeKimAnnotation.Value => Value;
}
