using Cyteza.Kim.Common;
using Cyteza.Kim.KIM;
using Cyteza.Kim.Kim.Predefined.Owl;

namespace Cyteza.Kim.Kim.Predefined;

/// <summary>
///     Provides information about CopyTo-calls, so that
///     multiple copies of the same instance can be prevented.
/// </summary>
/// <remarks>
///     This is necessary when generated code contain "recursive" data structures.
///     For example:
///     <code>
/// var immutableInstance = ImmutableInstance.Load();
/// IMutableInstance mutinstance1 = immutableInstance.CopyToIMutableInstance();
/// mutatedInstance1.Child = mutatedInstance1;
/// var mutInstance2 = mutInstance1.CopyToIMutableInstance();
/// ... mutInstance2.Child is new copy of instance1.Child 
/// ... but should be the new copied mutatedInstance1 = mutInstance2 Child-reference pointing back to the new copy.
/// </code>
///     Use <see cref="CopyToEntityScope" /> together with
///     <see cref="CopyOrReturnExistingCopy{TCopyFrom,TCopyTo}" />
///     in all casese where <see cref="IThing.CopyToIImmutableThing()" /> or
///     <see cref="IThing.CopyToIMutableThing()" /> are called.
/// </remarks>
internal class CopyToEntityScope : IDisposable
{
    private readonly Dictionary<IThing, IThing> existingCopies = new(new ThingReferenceEqualityComparer());
    [ThreadStatic]
    private static CopyToEntityScope? currentEntityScope;
    private int referenceCount;

    public void Dispose()
    {
        if ( --referenceCount > 0 )
        {
            return;
        }

        if ( ReferenceEquals(currentEntityScope, this) )
        {
            currentEntityScope = null;
        }
    }

    internal static CopyToEntityScope GetOrCreateScope()
    {
        var scope = currentEntityScope ?? ( currentEntityScope = new CopyToEntityScope() );
        scope.referenceCount++;
        return scope;
    }

    internal TCopyTo CopyOrReturnExistingCopy<TCopyFrom, TCopyTo>(TCopyFrom copyFrom, Func<TCopyTo> copyPropertyToTo)
        where TCopyFrom : class, IThing
        where TCopyTo : class, IThing
    {
        lock ( existingCopies )
        {
            if ( existingCopies.TryGetValue(copyFrom, out var existingCopy) )
            {
                return ( existingCopy as TCopyTo ).Required();
            }
            else
            {
                var newCopy = copyPropertyToTo();
                RegisterCopy(copyFrom, newCopy);
                return newCopy;
            }
        }
    }

    /// <summary>The same registration for callers that hold the two things as objects.</summary>
    internal void RegisterCopy(object copyFrom, object existingCopy) => RegisterCopy((IThing)copyFrom, (IThing)existingCopy);

    internal void RegisterCopy(IThing copyFrom, IThing existingCopy)
    {
        lock ( existingCopies )
        {
            if ( !existingCopies.ContainsKey(copyFrom) )
            {
                existingCopies.Add(copyFrom, existingCopy);
            }
        }
    }
}
