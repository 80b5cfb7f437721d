/*
 * Immutable locality. Like the equipment type, it implements the union interface, so it can appear
 * among a quality kind's tags.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using Unions;

namespace En5009062.Tag
{
    public interface IImmutableLocality : ILocality, IImmutableTag, IImmutableEquipmentTypeOrIImmutableLocalityOrIImmutablePhenomenonTypeOrIImmutableQuantityKind
    {
        IImmutableLocality CopyToIImmutableLocality();
        IMutableLocality CopyToIMutableLocality();
    }
}
