/*
 * Describes a property's type by its unqualified and qualified forms plus its nullability, and
 * always reports the DefaultType kind through the IPropertyType discriminator. Two factories build
 * the qualified form from the unqualified one, either with three namespaces or with none.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record PropertyType : IPropertyType
    {
        public PropertyType(UnqualifiedType unqualifiedType, QualifiedType qualifiedType, bool isNullable)
        {
            QualifiedType = qualifiedType;
            UnqualifiedType = unqualifiedType;
            IsNullable = isNullable;
        }

        public IPropertyType.PropertyTypeDiscriminator Discriminator => IPropertyType.PropertyTypeDiscriminator.DefaultType;

        public IQualifiedType QualifiedType { get; }

        public IUnqualifiedType UnqualifiedType { get; }

        public bool IsNullable { get; }

        /// <summary>
        /// Passes null for all three namespaces, for types that take no namespace.
        /// </summary>
        public static PropertyType WithoutNameSpace(UnqualifiedType unqualifiedType, bool isNullable = false)
        {
            var qualifiedType = new QualifiedType(unqualifiedType, null, null, null);
            return new PropertyType(unqualifiedType, qualifiedType, isNullable);
        }

        /// <summary>
        /// The agnostic, mutable and immutable namespaces go to the qualified type in that order,
        /// so the arguments must not be swapped.
        /// </summary>
        public static PropertyType WithNameSpace(UnqualifiedType unqualifiedType, NameSpace agnosticTypeNameSpace, NameSpace mutableTypeNameSpace, NameSpace immutableTypeNameSpace, bool isNullable)
        {
            var qualifiedType = new QualifiedType(unqualifiedType, agnosticTypeNameSpace, mutableTypeNameSpace, immutableTypeNameSpace);
            return new PropertyType(unqualifiedType, qualifiedType, isNullable);
        }
    }
}
