using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.Common.TaggedString.Interfaces;

namespace Cyteza.Kim.KimParsing;

/// <summary>
/// Reads labels and comments that the ontology annotates an entity (a class or property) with.
/// </summary>
public interface IKimPropertyAnnotationInformationManager
{
    /// <summary>The labels in one language (English when none is given).</summary>
    List<ILanguageTaggedString> ObtainLabelFor(Iri annotationSubjectIri, string? language = null);

    List<ILanguageTaggedString> ObtainAllLabelsFor(Iri annotationSubjectIri);

    /// <summary>The comments in one language (English when none is given).</summary>
    List<string> ObtainCommentFor(Iri annotationSubjectIri, string? language = null);

    List<(string language, string comment)> ObtainAllCommentsFor(Iri annotationSubjectIri);
}
