/*
 * Mutable building that adds only copy methods to the building and mutable-location interfaces.
 */
namespace En5009062.Loc
{
    public interface IMutableBuilding : IBuilding, IMutableLocation
    {
        IImmutableBuilding CopyToIImmutableBuilding();
        IMutableBuilding CopyToIMutableBuilding();
    }
}
