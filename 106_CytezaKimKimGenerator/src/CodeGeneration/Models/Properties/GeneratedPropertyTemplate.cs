/*
 * Serves as the base for property templates built from parsed ontology data. It pairs the owning
 * class template with a TypeTemplate, which supplies the union interfaces, builder expression,
 * namespace dependencies, and interface and concrete property types. Subclasses provide the name
 * and may override the bounds, literal type and IRI, which otherwise stay 0 or null. LowerCaseName
 * lowers only the first character, so "HasPart" becomes "hasPart", and it needs a non-empty Name.
 * Sub-property IRIs are exposed as their strings, sorted with the default string comparer.
 */
#nullable enable
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types;
using Cyteza.Kim.KimParsing.InformationExtractors.ClassInformation.ParsingModel.Types;
using Cyteza.Kim.Common.Rfc3987;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties
{
    /// <summary>
    /// This class holds information about a property, which needs to be generated.
    /// </summary>
    public abstract class GeneratedPropertyTemplate : IPropertyTemplate
    {
        /// <summary>
        /// Holds either null or a list with at least one IRI, so SubProperties is null rather than
        /// empty when there are none.
        /// </summary>
        private readonly IEnumerable<Iri> subPropertyIris;

        protected GeneratedPropertyTemplate(RealClassTemplate owner, TypeTemplate typeTemplate, IEnumerable<Iri> subPropertyIris)
        {
            TypeTemplate = typeTemplate;
            Source = owner;
            // ToList takes a single snapshot of the caller's sequence. A null argument stays null
            // through the ?. operator.
            var subPropertyIriList = subPropertyIris?.ToList();
            // The property pattern matches only a non-null list whose Count is 0. An empty input
            // such as new Iri[0] is therefore stored as null, and a null input stays null.
            this.subPropertyIris = subPropertyIriList is { Count: 0 } ? null : subPropertyIriList;
        }

        internal TypeTemplate TypeTemplate { get; }

        /// <inheritdoc/>
        public RealClassTemplate Source { get; set; }

        /// <inheritdoc/>
        public abstract string Name { get; }

        /// <inheritdoc/>
        public virtual string LowerCaseName => char.ToLower(Name[0], System.Globalization.CultureInfo.InvariantCulture) + Name.Substring(1);

        /// <inheritdoc/>
        public virtual uint UpperBound { get; }

        /// <inheritdoc/>
        public virtual uint LowerBound { get; }

        /// <inheritdoc/>
        public virtual IEnumerable<KimTypeTemplate> UnionKimInterfaces => TypeTemplate.UnionKimInterfaces;

        /// <inheritdoc/>
        public virtual Iri? LiteralType { get; }

        /// <inheritdoc/>
        public virtual Iri? PropertyIri { get; }

        /// <inheritdoc/>
        public virtual bool IsUnconventionalName => false;

        /// <inheritdoc/>
        public virtual bool HasIriAnnotation => true;

        /// <inheritdoc/>
        public virtual bool HasAnnotation => true;

        /// <inheritdoc/>
        public virtual string BuilderPropertyExpression => TypeTemplate.BuilderPropertyExpression;

        /// <inheritdoc/>
        public virtual bool BuilderPropertyHasSetter => TypeTemplate.BuilderPropertyHasSetter;

        /// <inheritdoc/>
        public IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForInterface => TypeTemplate.RequiredDependenciesForInterface;

        /// <inheritdoc/>
        public IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForClass => TypeTemplate.RequiredDependenciesForClass;

        /// <inheritdoc/>
        public IPropertyType InterfacePropertyType => TypeTemplate.InterfacePropertyType;

        /// <inheritdoc/>
        public IPropertyType ConcretePropertyType => TypeTemplate.ConcretePropertyType;

        /// <inheritdoc/>
        public virtual IEnumerable<string> SubProperties => subPropertyIris?.Select(i => i.ToString()).OrderBy(s => s);
    }
}
