/*
 * Sizes that select which bundled default icon GetDefaultImage returns.
 */
namespace JaldeMex.Omega.Common.Toolkit
{
    public enum ImageSize
    {
        small,
        medium,
        large,
        // Names used by the newer screens; there is no smaller default picture than small.
        XS = small,
        Small = small,
        Medium = medium,
        Regular = medium,
        Item_L = large,
    }
}
