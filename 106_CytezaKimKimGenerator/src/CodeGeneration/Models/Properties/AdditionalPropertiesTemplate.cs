/*
 * Describes one fixed property that the generator adds to a class to hold extra (predicate,
 * object) pairs, typed as a collection of (string Predicate, INode Object) tuples, rather than
 * deriving it from a parsed ontology restriction. Its name and initial IRI come from
 * Config.AdditionalPropertiesConfig, its cardinality is exactly one, and its type range is an
 * UndefinedRange. The generated builder property is a getter-only expression body that returns a
 * new empty List of those tuples. The interface and the class both need the VDS.RDF namespace plus
 * a collections namespace: System.Collections.Generic for the interface and
 * System.Collections.ObjectModel in the class's dependency entry.
 */
using Cyteza.Kim.Common.Rfc3987;
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using System.Collections.Generic;
using System.Linq;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties
{
    /// <summary>
    /// Every member except Source and PropertyIri is computed on each read, so the dependency
    /// lists, property types and range are new objects per access. LowerCaseName lowers the whole
    /// configured name, not just its first letter.
    /// </summary>
    public class AdditionalPropertiesTemplate : IAttributeTemplate
    {
        /// <summary>
        /// Only the owning class template is passed in. PropertyIri starts from the configured
        /// value and, unlike the other members, can be reassigned afterwards.
        /// </summary>
        public AdditionalPropertiesTemplate(RealClassTemplate source)
        {
            Source = source;
        }

        /// <inheritdoc/>
        public RealClassTemplate Source { get; set; }

        /// <inheritdoc/>
        public string Name => Config.AdditionalPropertiesConfig.AdditionalPropertiesPropertyName;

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
        public bool HasIriAnnotation => false;

        /// <inheritdoc/>
        public string BuilderPropertyExpression => "=> new List<(string Predicate, INode Object)>();";

        /// <inheritdoc/>
        public bool BuilderPropertyHasSetter => false;

        /// <inheritdoc/>
        public IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForInterface => new List<NameSpaceDependency>
        {
            new NameSpaceDependency(new NameSpace("VDS.RDF"), new NameSpace("VDS.RDF"), new NameSpace("VDS.RDF")),
            new NameSpaceDependency(new NameSpace("System.Collections.Generic"), new NameSpace("System.Collections.Generic"),  new NameSpace("System.Collections.Generic")),
        }.AsReadOnly();

        /// <inheritdoc/>
        public IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForClass => new List<NameSpaceDependency>
        {
            new NameSpaceDependency(new NameSpace("VDS.RDF"), new NameSpace("VDS.RDF"), new NameSpace("VDS.RDF")),
            new NameSpaceDependency(new NameSpace("System.Collections.Generic"), new NameSpace("System.Collections.ObjectModel"),  new NameSpace("System.Collections.ObjectModel")),
        }.AsReadOnly();

        /// <inheritdoc/>
        public IPropertyType InterfacePropertyType => CollectionPropertyType.WithoutNameSpace(new UnqualifiedType("(string Predicate, INode Object)", "(string Predicate, INode Object)", "(string Predicate, INode Object)"));

        /// <inheritdoc/>
        public IPropertyType ConcretePropertyType => CollectionPropertyType.WithoutNameSpace(new UnqualifiedType("(string Predicate, INode Object)", "(string Predicate, INode Object)", "(string Predicate, INode Object)"));

        /// <inheritdoc/>
        public IEnumerable<string> SubProperties => null;

        /// <inheritdoc/>
        public bool IsUnconventionalName => true;

        /// <inheritdoc/>
        public Iri? PropertyIri { get; set; } = Config.AdditionalPropertiesConfig.AdditionalPropertiesPropertyIri;
    }
}
