/*
 * Immutable phenomenon quality kind that takes all its properties from the immutable quality kind
 * and adds only copy methods.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;
using Unions;

namespace En5009062.Tag
{
    public interface IImmutablePhenomenonQualityKind : IPhenomenonQualityKind, IImmutableQualityKind
    {
        IImmutablePhenomenonQualityKind CopyToIImmutablePhenomenonQualityKind();
        IMutablePhenomenonQualityKind CopyToIMutablePhenomenonQualityKind();
    }
}
