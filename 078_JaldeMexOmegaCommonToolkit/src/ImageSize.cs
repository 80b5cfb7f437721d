/*
 * Sizes that select which bundled default icon GetDefaultImage returns.
 */
namespace JaldeMex.Omega.Common.Toolkit
{
    public enum ImageSize
    {
        small,
        medium,
        large
    }
}
