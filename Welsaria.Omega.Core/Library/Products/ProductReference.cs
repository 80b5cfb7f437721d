/*
 * One commercial reference of a catalog product: its identifier and its picture.
 */
namespace Welsaria.Omega.Core.Library.Products
{
    public class ProductReference
    {
        public string Id { get; set; }

        /// <summary>
        /// The encoded picture (PNG, JPEG ...), or null when the reference has none.
        /// </summary>
        public byte[] Image { get; set; }
    }
}
