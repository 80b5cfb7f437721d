/*
 * The C# type of a generated property in its three spellings (agnostic interface, mutable and
 * immutable), with and without namespace.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public interface IPropertyType
    {
        public enum PropertyTypeDiscriminator
        {
            DefaultType,
            CollectionType,
        }

        PropertyTypeDiscriminator Discriminator { get; }

        IQualifiedType QualifiedType { get; }

        IUnqualifiedType UnqualifiedType { get; }

        bool IsNullable { get; }
    }

    /// <summary>A type spelled with its namespace.</summary>
    public interface IQualifiedType
    {
        string AgnosticType { get; }

        string MutableType { get; }

        string ImmutableType { get; }
    }

    /// <summary>A type spelled without namespace.</summary>
    public interface IUnqualifiedType
    {
        string AgnosticType { get; }

        string MutableType { get; }

        string ImmutableType { get; }
    }
}
