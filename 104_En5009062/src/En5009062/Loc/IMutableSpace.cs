/*
 * Mutable space on mutable location, and the base of mutable room and mutable room segment.
 */
namespace En5009062.Loc
{
    public interface IMutableSpace : ISpace, IMutableLocation
    {
        IImmutableSpace CopyToIImmutableSpace();
        IMutableSpace CopyToIMutableSpace();
    }
}
