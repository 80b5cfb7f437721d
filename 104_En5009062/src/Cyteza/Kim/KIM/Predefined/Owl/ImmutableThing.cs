/*
 * A stateless immutable thing whose copy methods only create a new instance and record it in the
 * thread's shared CopyToEntityScope; conversion to the mutable form goes through
 * MutableThing.CopyFromIImmutableThing.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace Cyteza.Kim.Kim.Predefined.Owl;

[Iri("http://www.w3.org/2002/07/owl#Thing")]
public class ImmutableThing : IImmutableThing, IThing
{
    private ImmutableThing()
    {
    }

    public IImmutableThing CopyToIImmutableThing()
    {
        IImmutableThing copyFrom = this;

        ImmutableThing copiedEntity = new ImmutableThing();
        // Without an enclosing scope, this one is created and then dropped when the using ends, so
        // the recorded pairing only helps calls made inside a larger copy.
        using ( var scope = CopyToEntityScope.GetOrCreateScope() )
        {
            scope.RegisterCopy(copyFrom, copiedEntity);
            return copiedEntity;
        }
    }

    public IMutableThing CopyToIMutableThing()
    {
        IImmutableThing copyFrom = this;

        using ( var scope = CopyToEntityScope.GetOrCreateScope() )
        {
            return MutableThing.CopyFromIImmutableThing(copyFrom);
        }
    }

    internal static IImmutableThing CopyFromIMutableThing(IMutableThing copyFrom)
    {
        ImmutableThing copiedEntity = new ImmutableThing();
        using ( var scope = CopyToEntityScope.GetOrCreateScope() )
        {
            scope.RegisterCopy(copyFrom, copiedEntity);
            return copiedEntity;
        }
    }
}
