/*
 * Immutable origin, a tag that adds only its copy methods.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Tag
{
    public interface IImmutableOrigin : IOrigin, IImmutableTag
    {
        IImmutableOrigin CopyToIImmutableOrigin();
        IMutableOrigin CopyToIMutableOrigin();
    }
}
