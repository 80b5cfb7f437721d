using System;
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations;

/// <summary>
/// Represents a URI-valued annotation that is created at runtime.
/// </summary>
/// <param name="SubjectIri">The subject IRI (i.e., the subject of the triple).</param>
/// <param name="PropertyIri">The predicate IRI (i.e., the predicate of the triple).</param>
/// <param name="Value">The annotation value (i.e., the URI).</param>
public record RuntimeKimUriAnnotation(
    Iri SubjectIri,
    Iri PropertyIri,
    Uri Value)
    : IRuntimeKimAnnotation<Uri>
{
    /// <inheritdoc />
    object? IRuntimeKimAnnotation.Value => Value;
}
