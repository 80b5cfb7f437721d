/*
 * Creates a selectable, linkable ProductControl for each product on the canvas and tells the links
 * attached to its channels when the product moves or is removed. Both notifications find every
 * ProductChannelControl inside the product's visual tree and raise
 * LinkCanvas.LinkInvalidationSuggestedEvent from each one.
 */
using System.Collections.Generic;
using System.Collections;
using JaldeMex.Omega.Common;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.Common.Toolkit;
using System.Windows;
using JaldeMex.Omega.Configuration;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public class ProductCanvas : SelectableCanvas<ProductViewModel, ProductControl>
    {
        /// <summary>
        /// Set only in ProvideControlForItem, so OnPositionUpdated and DisposeControl need at least
        /// one control to have been provided first.
        /// </summary>
        private ITreeHelper treeHelper;

        protected override ProductControl ProvideControlForItem(ProductViewModel item)
        {
            treeHelper = (DIHelper.GetRequiredService<ITreeHelper>() as ITreeHelper);

            return new ProductControl
            {
                DataContext = item,
                IsSelectable = true,
                IsLinkable = true
            };
        }

        protected override void OnPositionUpdated(ProductViewModel item, ProductControl control)
        {
            IEnumerable<ProductChannelControl> channelControls = treeHelper.FindVisualChildren<ProductChannelControl>(control);

            foreach (ProductChannelControl channelControl in channelControls)
            {
                channelControl.RaiseEvent(new LinkInvalidationSuggestedEventArgs(LinkInvalidationCause.AddedOrUpdated, channelControl, LinkCanvas.LinkInvalidationSuggestedEvent));
            }
        }

        protected override void DisposeControl(ProductControl control)
        {
            IEnumerable<ProductChannelControl> channelControls = treeHelper.FindVisualChildren<ProductChannelControl>(control);

            foreach (ProductChannelControl channelControl in channelControls)
            {
                // Removal is announced from each channel before the control is disposed, while the
                // channels are still in the product's visual tree.
                channelControl.RaiseEvent(new LinkInvalidationSuggestedEventArgs(LinkInvalidationCause.Removed, channelControl, LinkCanvas.LinkInvalidationSuggestedEvent));
            }

            control.Dispose();
        }
    }
}
