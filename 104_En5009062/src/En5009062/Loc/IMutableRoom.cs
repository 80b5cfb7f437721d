/*
 * Mutable room built on the mutable space, adding only its own copy methods.
 */
namespace En5009062.Loc
{
    public interface IMutableRoom : IRoom, IMutableSpace
    {
        IImmutableRoom CopyToIImmutableRoom();
        IMutableRoom CopyToIMutableRoom();
    }
}
