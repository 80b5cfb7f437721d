/*
 * Immutable operation kind that re-declares its inherited relations with new, giving each one an
 * immutable interface type. Origin and point operation are single-valued, while point function
 * types, state types, related state types and referenced quality kinds are collections. It shares
 * the operation-kind-or-quality-kind union with the immutable quality kind, so either one can be
 * held wherever that union is expected.
 */
using System.Collections.Generic;
using Cyteza.Kim.Kim.AttributeAnnotations;
using Unions;

namespace En5009062.Tag
{
    public interface IImmutableOperationKind : IOperationKind, IImmutableTagSet, IImmutableOperationKindOrIImmutableQualityKind
    {
        [Order(20), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasOrigin")]
        new IImmutableOrigin HasOrigin { get; }

        [Order(28), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointFunctionType")]
        new IReadOnlyCollection<IImmutablePointFunctionType> HasPointFunctionType { get; }

        [Order(36), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasPointOperation")]
        new IImmutablePointOperation HasPointOperation { get; }

        [Order(44), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#hasStateType")]
        new IReadOnlyCollection<IImmutableStateType> HasStateType { get; }

        [Order(52), Iri("http://schema.cyteza.org/2023/en50090-6-2/core#refersTo")]
        new IReadOnlyCollection<IImmutableQualityKind> RefersTo { get; }

        [Order(60), Iri("http://schema.cyteza.org/2023/en50090-6-2/tag#relatesToStateType")]
        new IReadOnlyCollection<IImmutableStateType> RelatesToStateType { get; }

        IImmutableOperationKind CopyToIImmutableOperationKind();
        IMutableOperationKind CopyToIMutableOperationKind();
    }
}
