/*
 * Mutable outside area that adds only copy methods to outside and mutable location.
 */
namespace En5009062.Loc
{
    public interface IMutableOutside : IOutside, IMutableLocation
    {
        IImmutableOutside CopyToIImmutableOutside();
        IMutableOutside CopyToIMutableOutside();
    }
}
