/*
 * Holds a literal type IRI string on a property, read back through URI.
 */
namespace Cyteza.Kim.Kim.AttributeAnnotations;

[AttributeUsage(AttributeTargets.Property)]
public sealed class LiteralTypeAttribute(string uri)
    : Attribute
{
    public string URI { get; } = uri;
}
