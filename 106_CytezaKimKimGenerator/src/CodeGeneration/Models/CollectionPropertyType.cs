/*
 * Describes a collection-typed property. It holds an unqualified and a qualified collection type
 * built over one base type, plus a nullability flag, and reports itself as CollectionType through
 * the IPropertyType discriminator.
 */
namespace Cyteza.Kim.KimGenerator.CodeGeneration.Models
{
    public record CollectionPropertyType : IPropertyType
    {
        /// <summary>
        /// Because this is a record, equality and hashing compare these private fields.
        /// </summary>
        private readonly IQualifiedType qualifiedType;
        private readonly IUnqualifiedType unqualifiedType;
        private readonly bool isNullable;

        /// <summary>
        /// The concrete collection types are kept only through interface-typed fields, so the
        /// getters expose them as IUnqualifiedType and IQualifiedType.
        /// </summary>
        public CollectionPropertyType(UnqualifiedCollectionType unqualifiedCollectionType,
                                      QualifiedCollectionType qualifiedCollectionType,
                                      bool isNullable)
        {
            unqualifiedType = unqualifiedCollectionType;
            qualifiedType = qualifiedCollectionType;
            this.isNullable = isNullable;
        }

        /// <summary>
        /// Passes null for all three namespaces of the base type. The single nullable flag goes to
        /// both collection types and the property, so they cannot disagree.
        /// </summary>
        public static CollectionPropertyType WithoutNameSpace(UnqualifiedType unqualifiedBaseType,
            bool nullable = false)
        {
            return new CollectionPropertyType(
                                            new UnqualifiedCollectionType(unqualifiedBaseType, nullable),
                                            new QualifiedCollectionType(
                                                new QualifiedType(unqualifiedBaseType, null, null, null),
                                                nullable), nullable);
        }

        /// <summary>
        /// Same as WithoutNameSpace, except that the base QualifiedType carries the given agnostic,
        /// mutable and immutable namespaces.
        /// </summary>
        public static CollectionPropertyType WithNameSpace(UnqualifiedType unqualifiedBaseType,
            NameSpace agnosticBaseTypeNameSpace, NameSpace mutableBaseTypeNameSpace, NameSpace immutableBaseTypeNameSpace,
            bool nullable = false)
        {
            return new CollectionPropertyType(
                                            new UnqualifiedCollectionType(unqualifiedBaseType, nullable),
                                            new QualifiedCollectionType(
                                                new QualifiedType(unqualifiedBaseType, agnosticBaseTypeNameSpace,
                                                                    mutableBaseTypeNameSpace, immutableBaseTypeNameSpace),
                                                nullable), nullable);
        }

        public IPropertyType.PropertyTypeDiscriminator Discriminator => IPropertyType.PropertyTypeDiscriminator.CollectionType;
        public IQualifiedType QualifiedType => qualifiedType;
        public IUnqualifiedType UnqualifiedType => unqualifiedType;
        public bool IsNullable => isNullable;
    }
}
