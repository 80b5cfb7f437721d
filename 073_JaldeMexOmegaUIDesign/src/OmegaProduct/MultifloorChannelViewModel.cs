/*
 * Defines a channel view model built with both base constructor arguments set to null.
 */
namespace JaldeMex.Omega.UI.Design.OmegaProduct
{

    public class MultifloorChannelViewModel : ChannelViewModel
    {
        public MultifloorChannelViewModel() : base(null, null) { }
    }
}
