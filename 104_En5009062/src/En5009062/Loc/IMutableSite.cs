/*
 * Mutable site combining site and mutable location, adding only copy methods.
 */
namespace En5009062.Loc
{
    public interface IMutableSite : ISite, IMutableLocation
    {
        IImmutableSite CopyToIImmutableSite();
        IMutableSite CopyToIMutableSite();
    }
}
