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
        /// <summary>
        /// The colour of the reference, as the library names it (see LocalizationManager.Color for
        /// the text in the current locale).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Color")]
        public string ColorName { get; set; }

        /// <summary>
        /// The design (finish) of the reference within its range.
        /// </summary>
        public string Assortment { get; set; }

        /// <summary>
        /// The reference's texts by locale ("en-US" ...), each by key ("color" ...).
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>> Localizations { get; } =
            new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, string>>();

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
