/*
 * Immutable protocol, a tag that adds only its copy methods.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Tag
{
    public interface IImmutableProtocol : IProtocol, IImmutableTag
    {
        IImmutableProtocol CopyToIImmutableProtocol();
        IMutableProtocol CopyToIMutableProtocol();
    }
}
