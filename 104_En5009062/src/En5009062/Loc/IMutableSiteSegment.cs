/*
 * Mutable site segment built directly on mutable location, adding only copy methods.
 */
namespace En5009062.Loc
{
    public interface IMutableSiteSegment : ISiteSegment, IMutableLocation
    {
        IImmutableSiteSegment CopyToIImmutableSiteSegment();
        IMutableSiteSegment CopyToIMutableSiteSegment();
    }
}
