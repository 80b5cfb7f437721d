/*
 * Declares channel refresh operations for a selected ProductViewModel: one tries an update driven
 * by an ActivationProcessor and an isLoad flag, and one updates data points.
 */
using JaldeMex.Omega.UI.Design.OmegaProduct;
using Welsaria.Omega.Core.Design;

namespace JaldeMex.Omega.UI.Design.Parameters
{
    public interface IChannelHelper
    {
        void TryUpdateChannels(bool isLoad, ProductViewModel selectedProduct, ActivationProcessor proc);
        void UpdateChannelDataPoints(ProductViewModel selectedProduct);
    }
}
