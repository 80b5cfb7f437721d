/*
 * A type with the number of values a property holds: exactly one, at most one (nullable) or many
 * (a collection: IReadOnlyCollection in interfaces and immutable classes, IList in mutable ones).
 */
using Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.Types;

namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models.Properties.CardinalityTypes
{
    public abstract class CardinalityType : TypeTemplate
    {
        protected CardinalityType(TypeTemplate inner)
        {
            Inner = inner;
        }

        public TypeTemplate Inner { get; }

        internal override UnqualifiedType BaseType => Inner.BaseType;

        internal override NameSpace? BaseNameSpace => Inner.BaseNameSpace;

        public override IEnumerable<KimTypeTemplate> UnionKimInterfaces => Inner.UnionKimInterfaces;

        public override IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForInterface => Inner.RequiredDependenciesForInterface;

        public override IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForClass => Inner.RequiredDependenciesForClass;
    }

    public class NonNullableType : CardinalityType
    {
        public NonNullableType(TypeTemplate inner) : base(inner) { }

        public override IPropertyType InterfacePropertyType => SingleType(false);
    }

    public class NullableType : CardinalityType
    {
        public NullableType(TypeTemplate inner) : base(inner) { }

        internal override UnqualifiedType BaseType =>
            Inner.BaseType with
            {
                AgnosticType = Inner.BaseType.AgnosticType + "?",
                MutableType = Inner.BaseType.MutableType + "?",
                ImmutableType = Inner.BaseType.ImmutableType + "?",
            };

        public override IPropertyType InterfacePropertyType => SingleType(true);
    }

    public class CollectionType : CardinalityType
    {
        private static readonly NameSpace Generic = new("System.Collections.Generic");
        private static readonly NameSpace ObjectModel = new("System.Collections.ObjectModel");

        public CollectionType(TypeTemplate inner) : base(inner) { }

        public override string BuilderPropertyExpression => "{ get; set; } = " + string.Format(
            ((UnqualifiedCollectionType)InterfacePropertyType.UnqualifiedType).MutableTypeConstructor, string.Empty) + ";";

        public override IPropertyType InterfacePropertyType =>
            BaseNameSpace is null
                ? CollectionPropertyType.WithoutNameSpace(BaseType)
                : CollectionPropertyType.WithNameSpace(BaseType, BaseNameSpace, BaseNameSpace, BaseNameSpace);

        public override IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForInterface =>
            Inner.RequiredDependenciesForInterface.Append(new NameSpaceDependency(Generic, Generic, Generic)).Distinct().ToList();

        public override IReadOnlyCollection<NameSpaceDependency> RequiredDependenciesForClass =>
            Inner.RequiredDependenciesForClass.Append(new NameSpaceDependency(Generic, Generic, Generic)).Append(new NameSpaceDependency(Generic, ObjectModel, ObjectModel)).Distinct().ToList();
    }
}
