/*
 * Immutable point operation, the single value held by an operation kind's HasPointOperation.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace En5009062.Tag
{
    public interface IImmutablePointOperation : IPointOperation, IImmutableTag
    {
        IImmutablePointOperation CopyToIImmutablePointOperation();
        IMutablePointOperation CopyToIMutablePointOperation();
    }
}
