/*
 * Immutable phenomenon type. Its union interface lets it appear both as a quality kind's
 * HasPhenomenonType and within that quality kind's HasTag.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using Unions;

namespace En5009062.Tag
{
    public interface IImmutablePhenomenonType : IPhenomenonType, IImmutableTag, IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind
    {
        IImmutablePhenomenonType CopyToIImmutablePhenomenonType();
        IMutablePhenomenonType CopyToIMutablePhenomenonType();
    }
}
