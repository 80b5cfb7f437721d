/*
 * Describes a fixed string property whose name and IRI come from Config.IriConfig rather than from
 * parsed restrictions. It is a single required value with an UndefinedRange type, no namespace
 * dependencies and no sub-properties, and it is not marked for an IRI annotation. On the builder
 * side it emits a getter-only expression body that concatenates the configured ValueBase, written
 * into the generated code as a quoted string literal, with Guid.NewGuid(). The generated builder
 * therefore yields a fresh value on each read.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties
{
    /// <summary>
    /// Unlike AdditionalPropertiesTemplate, PropertyIri here is read-only and is re-read from
    /// configuration on each access. LowerCaseName lowers the whole configured name.
    /// </summary>
    public class IriAttributeTemplate : IAttributeTemplate
    {
        public IriAttributeTemplate(RealClassTemplate source)
        {
            Source = source;
        }

        /// <inheritdoc/>
        public RealClassTemplate Source { get; set; }

        /// <inheritdoc/>
        public string Name => Config.IriConfig.IriPropertyName;

        /// <inheritdoc/>
        public string LowerCaseName => Name.ToLowerInvariant();

        /// <inheritdoc/>
        public uint UpperBound => 1;

        /// <inheritdoc/>
        public uint LowerBound => 1;

        /// <inheritdoc/>
        public IEnumerable<KimTypeTemplate> UnionKimInterfaces => Enumerable.Empty<KimTypeTemplate>();

        /// <inheritdoc/>
        public TypeRange Type => new UndefinedRange();

        /// <inheritdoc/>
        public Iri? PropertyIri => Config.IriConfig.IriPropertyIri;

        /// <inheritdoc/>
        public bool HasIriAnnotation => false;
        
        /// <inheritdoc/>
        public string BuilderPropertyExpression => "=> \"" + Config.IriConfig.ValueBase + "\" + Guid.NewGuid();";

        /// <inheritdoc/>
        public bool BuilderPropertyHasSetter => false;

        /// <inheritdoc/>
        public IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForInterface => new List<NameSpaceDependency>().AsReadOnly();

        /// <inheritdoc/>
        public IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForClass => new List<NameSpaceDependency>().AsReadOnly();

        /// <inheritdoc/>
        public IPropertyType InterfacePropertyType => PropertyType.WithoutNameSpace(new UnqualifiedType("string", "string", "string", true));

        /// <inheritdoc/>
        public IPropertyType ConcretePropertyType => PropertyType.WithoutNameSpace(new UnqualifiedType("string", "string", "string", true));

        /// <inheritdoc/>
        public IEnumerable<string> SubProperties => null;

        /// <inheritdoc/>
        public bool IsUnconventionalName => true;
    }
}
