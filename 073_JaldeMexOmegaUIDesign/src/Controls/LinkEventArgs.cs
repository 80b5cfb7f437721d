/*
 * Routed event arguments of the link drawing: a click on a link (its line or its node), and a
 * channel control whose links must be redrawn because it was added, moved or removed.
 */
using JaldeMex.Omega.UI.Design.OmegaProduct;
using System.Windows;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public class LinkClickedEventArgs : RoutedEventArgs
    {
        public LinkClickedEventArgs(RoutedEvent routedEvent, object source, LinkViewModel link, ChannelViewModel channel)
            : base(routedEvent, source)
        {
            Link = link;
            Channel = channel;
        }

        public LinkViewModel Link { get; }

        /// <summary>
        /// The member whose line was clicked; null for a click on the node.
        /// </summary>
        public ChannelViewModel Channel { get; }
    }

    public class LinkInvalidationSuggestedEventArgs : RoutedEventArgs
    {
        public LinkInvalidationSuggestedEventArgs(LinkInvalidationCause cause, FrameworkElement channelControl, RoutedEvent routedEvent)
            : base(routedEvent, channelControl)
        {
            Cause = cause;
            ChannelControl = channelControl;
        }

        public LinkInvalidationCause Cause { get; }
        public FrameworkElement ChannelControl { get; }
    }
}
