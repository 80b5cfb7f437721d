#nullable enable

namespace Cyteza.Kim.Kim.Predefined;

/// <summary>
///     Provides a counter that ensures that each created KIM instance has a unique name.
/// </summary>
public class UniqueKimInstance
{
    private static int id = 1;

    public UniqueKimInstance()
    {
        UniqueId = GenerateId();
    }

    public int UniqueId { get; init; }

    private static int GenerateId()
    {
        return Interlocked.Increment(ref id);
    }
}
