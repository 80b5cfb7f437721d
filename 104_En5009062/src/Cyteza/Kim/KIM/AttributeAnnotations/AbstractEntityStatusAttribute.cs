namespace Cyteza.Kim.Kim.AttributeAnnotations;

/// <summary>Marks whether a Kim type is abstract in the ontology: it has no instances of its own, only of its sub types.</summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public sealed class AbstractEntityStatusAttribute(bool isAbstract)
    : Attribute
{
    public bool IsAbstract { get; } = isAbstract;
}
