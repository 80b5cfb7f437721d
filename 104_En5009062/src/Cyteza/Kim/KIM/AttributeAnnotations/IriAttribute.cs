/*
 * Holds an IRI string on a class, interface or property, read back through URI.
 */
namespace Cyteza.Kim.Kim.AttributeAnnotations;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Property)]
public sealed class IriAttribute(string uri)
    : Attribute
{
    public string URI { get; } = uri;
}
