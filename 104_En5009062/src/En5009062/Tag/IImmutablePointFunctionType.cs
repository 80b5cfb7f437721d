/*
 * Immutable point function type, the element type of an operation kind's HasPointFunctionType
 * collection.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Tag
{
    public interface IImmutablePointFunctionType : IPointFunctionType, IImmutableTag
    {
        IImmutablePointFunctionType CopyToIImmutablePointFunctionType();
        IMutablePointFunctionType CopyToIMutablePointFunctionType();
    }
}
