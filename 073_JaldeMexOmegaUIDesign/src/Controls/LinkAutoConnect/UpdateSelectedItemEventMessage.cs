/*
 * Groups a product, a link and a channel view model into one settable message object.
 */
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls.LinkAutoConnect
{
    public class UpdateSelectedItemEventMessage
    {
        public ProductViewModel Product { get; set; }

        public LinkViewModel Link { get; set; }

        public ChannelViewModel Channel { get; set; }
    }
}
