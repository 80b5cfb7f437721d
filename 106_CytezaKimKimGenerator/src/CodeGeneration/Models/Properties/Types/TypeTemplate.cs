/*
 * The type of a generated property before it is spelled out: a Kim class, a native type, an and/or
 * merge of types, or one of these with a cardinality (single, nullable or collection). Each gives
 * the C# type text for interfaces and classes and the namespaces that text needs.
 */
using Cyteza.Kim.Common.Rfc3987;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types
{
    public abstract class TypeTemplate
    {
        /// <summary>The type's spelling without cardinality.</summary>
        internal abstract UnqualifiedType BaseType { get; }

        /// <summary>The namespace the type lives in; null for built-in types.</summary>
        internal abstract NameSpace? BaseNameSpace { get; }

        public virtual IEnumerable<KimTypeTemplate> UnionKimInterfaces => Enumerable.Empty<KimTypeTemplate>();

        public virtual string BuilderPropertyExpression => "{ get; set; }";

        public virtual bool BuilderPropertyHasSetter => true;

        public virtual IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForInterface => BaseDependencies;

        public virtual IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForClass => BaseDependencies;

        public virtual IPropertyType InterfacePropertyType => SingleType(false);

        public virtual IPropertyType ConcretePropertyType => InterfacePropertyType;

        protected IReadOnlyCollection<NameSpaceDependency> BaseDependencies =>
            BaseNameSpace is null
                ? Array.Empty<NameSpaceDependency>()
                : new[] { new NameSpaceDependency(BaseNameSpace, BaseNameSpace, BaseNameSpace) };

        protected PropertyType SingleType(bool nullable) =>
            BaseNameSpace is null
                ? PropertyType.WithoutNameSpace(BaseType, nullable)
                : PropertyType.WithNameSpace(BaseType, BaseNameSpace, BaseNameSpace, BaseNameSpace, nullable);
    }

    /// <summary>A Kim class: interfaces I{Name}, IMutable{Name} and IImmutable{Name} in the class's namespace.</summary>
    public class KimTypeTemplate : TypeTemplate
    {
        public KimTypeTemplate(Iri iri, string name, string nameSpace)
        {
            Iri = iri;
            Name = name;
            NameSpace = nameSpace;
        }

        public Iri Iri { get; }

        public string Name { get; }

        public string NameSpace { get; }

        internal override UnqualifiedType BaseType => new("I" + Name, "IMutable" + Name, "IImmutable" + Name, false);

        internal override NameSpace? BaseNameSpace => string.IsNullOrEmpty(NameSpace) ? null : new NameSpace(NameSpace);

        public override bool Equals(object? obj) => obj is KimTypeTemplate other && other.Iri == Iri;

        public override int GetHashCode() => Iri.GetHashCode();
    }
}
