/*
 * Mutable room segment built on the mutable space, adding only copy methods.
 */
namespace En5009062.Loc
{
    public interface IMutableRoomSegment : IRoomSegment, IMutableSpace
    {
        IImmutableRoomSegment CopyToIImmutableRoomSegment();
        IMutableRoomSegment CopyToIMutableRoomSegment();
    }
}
