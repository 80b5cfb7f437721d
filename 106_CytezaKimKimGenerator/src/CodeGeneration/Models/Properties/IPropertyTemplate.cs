/*
 * What the class templates render for each property of a generated class: its name and IRI, its
 * bounds, its C# types for interfaces and classes, the namespaces those types need, and how the
 * builder declares it. Attributes are data properties (and the IRI and additional-properties
 * members every class has); relations are object properties.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties
{
    public interface IPropertyTemplate
    {
        /// <summary>The class the property belongs to.</summary>
        RealClassTemplate Source { get; set; }

        string Name { get; }

        string LowerCaseName { get; }

        uint UpperBound { get; }

        uint LowerBound { get; }

        /// <summary>The Kim interfaces a union type of the property joins (none when the type is no union).</summary>
        IEnumerable<KimTypeTemplate> UnionKimInterfaces { get; }

        Iri? PropertyIri { get; }

        bool HasIriAnnotation { get; }

        /// <summary>What follows the property's type and name in the builder, such as "{ get; set; }".</summary>
        string BuilderPropertyExpression { get; }

        bool BuilderPropertyHasSetter { get; }

        IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForInterface { get; }

        IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForClass { get; }

        IPropertyType InterfacePropertyType { get; }

        IPropertyType ConcretePropertyType { get; }

        /// <summary>The IRIs of the property's sub properties, or null when it has none.</summary>
        IEnumerable<string> SubProperties { get; }

        /// <summary>Whether the name keeps its own spelling (such as _iri) rather than the generated one.</summary>
        bool IsUnconventionalName { get; }
    }

    /// <summary>A property whose values are literals.</summary>
    public interface IAttributeTemplate : IPropertyTemplate
    {
    }

    /// <summary>A property whose values are other Kim entities.</summary>
    public interface IRelationTemplate : IPropertyTemplate
    {
    }
}
