/*
 * Product image sizes, implicitly numbered: IconSmall 0, IconMedium 1, FullImage 2.
 */
namespace JaldeMex.Omega.Common.Controls.Catalog
{
    /// <summary>
    ///  Enum containing the different images sizes of a product.
    /// </summary>
    public enum ProductImageSize
    {
        IconSmall = 0,
        IconMedium,
        FullImage
    }
}
