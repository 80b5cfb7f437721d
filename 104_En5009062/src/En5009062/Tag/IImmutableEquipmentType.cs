/*
 * Immutable equipment type. Implementing the four-way union interface lets it be stored in a
 * quality kind's HasTag collection.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using Unions;

namespace En5009062.Tag
{
    public interface IImmutableEquipmentType : IEquipmentType, IImmutableTag, IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind
    {
        IImmutableEquipmentType CopyToIImmutableEquipmentType();
        IMutableEquipmentType CopyToIMutableEquipmentType();
    }
}
