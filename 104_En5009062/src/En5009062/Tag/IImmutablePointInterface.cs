/*
 * Immutable point interface, a tag that adds only its copy methods.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Tag
{
    public interface IImmutablePointInterface : IPointInterface, IImmutableTag
    {
        IImmutablePointInterface CopyToIImmutablePointInterface();
        IMutablePointInterface CopyToIMutablePointInterface();
    }
}
