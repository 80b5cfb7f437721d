/*
 * Immutable location usage, a plain tag that adds only copy methods.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Tag
{
    public interface IImmutableLocationUsage : ILocationUsage, IImmutableTag
    {
        IImmutableLocationUsage CopyToIImmutableLocationUsage();
        IMutableLocationUsage CopyToIMutableLocationUsage();
    }
}
