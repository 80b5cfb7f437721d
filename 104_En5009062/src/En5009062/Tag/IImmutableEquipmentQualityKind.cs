/*
 * Immutable equipment quality kind that inherits all its properties from the immutable quality
 * kind and adds only copy methods.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using Unions;

namespace En5009062.Tag
{
    public interface IImmutableEquipmentQualityKind : IEquipmentQualityKind, IImmutableQualityKind
    {
        IImmutableEquipmentQualityKind CopyToIImmutableEquipmentQualityKind();
        IMutableEquipmentQualityKind CopyToIMutableEquipmentQualityKind();
    }
}
