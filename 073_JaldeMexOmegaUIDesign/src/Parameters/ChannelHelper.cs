/*
 * Keeps a product's channels in step with its parameters: after a change, the channels whose
 * functions the new values switch off are hidden (a function without parameters, or forced
 * visible, always shows), and each channel's datapoint list is read again.
 */
using System.Linq;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using Welsaria.Omega.Core.Design;

namespace JaldeMex.Omega.UI.Design.Parameters
{
    public class ChannelHelper : IChannelHelper
    {
        public void TryUpdateChannels(bool isLoad, ProductViewModel selectedProduct, ActivationProcessor proc)
        {
            if (isLoad || selectedProduct?.Device == null || proc == null)
                return;
            proc.ComputeActivation(true);
            var active = proc.GetActiveFunctions().ToList();
            foreach (var channel in selectedProduct.Channels.Where(c => c.Function != null))
            {
                channel.CanShow = channel.Function.Channel?.ForceVisible == true
                                  || channel.Function.GetParameters(true).Count == 0
                                  || active.Contains(channel.Function);
            }
        }

        public void UpdateChannelDataPoints(ProductViewModel selectedProduct)
        {
            foreach (var channel in selectedProduct?.Channels ?? Enumerable.Empty<ChannelViewModel>())
                channel.GetDatapoints();
        }
    }
}
