namespace Microsoft.CodeAnalysis;

/// <summary>
/// Marks a type that is embedded into the compilation.
/// </summary>
internal sealed class EmbeddedAttribute : System.Attribute
{
}
