/*
 * One commercial reference of a catalog product: its identifier, model, range, colour and picture.
 */
using Welsaria.Omega.Core.Library.Commons;

namespace Welsaria.Omega.Core.Library.Products
{
    public class ProductReference : LibraryItem
    {
        public string Model { get; set; }
        public string Range { get; set; }
        public string Manufacturer { get; set; }
        public string Color { get; set; }

        /// <summary>
        /// The reference whose picture and texts stand for the product.
        /// </summary>
        public bool IsTemplate { get; set; }
        public bool IsDeprecated { get; set; }

        /// <summary>
        /// The encoded picture (PNG, JPEG ...), or null when the reference has none.
        /// </summary>
        public byte[] Image { get; set; }
    }
}
