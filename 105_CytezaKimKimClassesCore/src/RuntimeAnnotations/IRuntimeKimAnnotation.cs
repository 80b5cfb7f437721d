using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimClassesCore.RuntimeAnnotations
{
    /// <summary>An annotation of a class, property or individual: subject, annotation property and value.</summary>
    public interface IRuntimeKimAnnotation
    {
        Iri SubjectIri { get; }

        Iri PropertyIri { get; }

        object? Value { get; }
    }

    /// <summary>An annotation whose value has a known type.</summary>
    public interface IRuntimeKimAnnotation<out TValue> : IRuntimeKimAnnotation
    {
        new TValue Value { get; }
    }
}
