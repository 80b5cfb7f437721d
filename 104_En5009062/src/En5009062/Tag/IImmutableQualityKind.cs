/*
 * Immutable quality kind that re-declares its tag relations with immutable types. Equipment type,
 * phenomenon type and quantity kind are each single-valued, and localities form a collection.
 * HasTag collects values typed by the union interface, which the immutable equipment type,
 * locality and phenomenon type all implement, so any of these can also be listed there. The
 * immutable equipment and phenomenon quality kinds derive from this interface.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Unions;

namespace En5009062.Tag
{
    public interface IImmutableQualityKind : IQualityKind, IImmutableTagSet, IImmutableOperationKindOrIImmutableQualityKind
    {
        [Order(20), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasEquipmentType")]
        new IImmutableEquipmentType HasEquipmentType { get; }

        [Order(28), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasLocality")]
        new IReadOnlyCollection<IImmutableLocality> HasLocality { get; }

        [Order(36), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPhenomenonType")]
        new IImmutablePhenomenonType HasPhenomenonType { get; }

        [Order(44), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasQuantityKind")]
        new IImmutableQuantityKind HasQuantityKind { get; }

        [Order(58), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasTag")]
        new IReadOnlyCollection<IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind> HasTag { get; }

        IImmutableQualityKind CopyToIImmutableQualityKind();
        IMutableQualityKind CopyToIMutableQualityKind();
    }
}
