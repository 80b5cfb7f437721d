using System.Diagnostics.CodeAnalysis;

using Cyteza.Kim.Kim.Predefined.Owl;

namespace Cyteza.Kim.KIM;

/// <summary>
///     Allows comparing Things by reference.
/// </summary>
public class ThingReferenceEqualityComparer : IEqualityComparer<IThing>
{
    public bool Equals(IThing? x, IThing? y)
    {
        // reference compare...
        return ReferenceEquals(x, y);
    }

    public int GetHashCode([DisallowNull] IThing obj)
    {
        // ignore enumerable hash code
        return 0;
    }
}
