/*
 * The stateless mutable counterpart of ImmutableThing: its copies are new empty instances recorded
 * in the thread's shared CopyToEntityScope, and conversion to the immutable form goes through
 * ImmutableThing.CopyFromIMutableThing.
 */
using Cyteza.Kim.Kim.AttributeAnnotations;

namespace Cyteza.Kim.Kim.Predefined.Owl;

[Iri("http://www.w3.org/2002/07/owl#Thing")]
public class MutableThing : IMutableThing, IThing
{
    public IImmutableThing CopyToIImmutableThing()
    {
        IMutableThing copyFrom = this;

        // Opening the scope here makes the nested call join it and raise its reference count,
        // instead of creating and clearing a separate scope.
        using ( var scope = CopyToEntityScope.GetOrCreateScope() )
        {
            return ImmutableThing.CopyFromIMutableThing(copyFrom);
        }
    }

    public IMutableThing CopyToIMutableThing()
    {
        IMutableThing copyFrom = this;

        MutableThing copiedEntity = new MutableThing();
        using ( var scope = CopyToEntityScope.GetOrCreateScope() )
        {
            scope.RegisterCopy(copyFrom, copiedEntity);
            return copiedEntity;
        }
    }

    internal static IMutableThing CopyFromIImmutableThing(IImmutableThing copyFrom)
    {
        MutableThing copiedEntity = new MutableThing();
        using ( var scope = CopyToEntityScope.GetOrCreateScope() )
        {
            scope.RegisterCopy(copyFrom, copiedEntity);
            return copiedEntity;
        }
    }
}
