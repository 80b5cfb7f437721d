/*
 * Draws the links of the shown floor over the products: for each link a node (LinkNodeControl)
 * at the link's place and a line (LinkControl) from the node to each member channel's control.
 * Channel controls announce themselves (added, moved, removed) with LinkInvalidationSuggested;
 * the canvas keeps where each channel is and redraws the lines that end there.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public class LinkCanvas : Canvas
    {
        public static readonly RoutedEvent LinkInvalidationSuggestedEvent =
            EventManager.RegisterRoutedEvent("LinkInvalidationSuggested", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LinkCanvas));

        public static readonly DependencyProperty LinksProperty =
            DependencyProperty.Register("Links", typeof(IEnumerable<LinkViewModel>), typeof(LinkCanvas), new PropertyMetadata(null, OnLinksChanged));

        public static readonly DependencyProperty ZoomProperty =
            DependencyProperty.Register("Zoom", typeof(double), typeof(LinkCanvas), new PropertyMetadata(1.0, (d, e) => ((LinkCanvas)d).Redraw()));

        /// <summary>
        /// The control of each channel (by its function), as last announced.
        /// </summary>
        private readonly Dictionary<int, FrameworkElement> channelControls = new Dictionary<int, FrameworkElement>();

        public IEnumerable<LinkViewModel> Links
        {
            get => (IEnumerable<LinkViewModel>)GetValue(LinksProperty);
            set => SetValue(LinksProperty, value);
        }

        public double Zoom
        {
            get => (double)GetValue(ZoomProperty);
            set => SetValue(ZoomProperty, value);
        }

        /// <summary>
        /// Records the channel control (or forgets it when it was removed) and redraws its links.
        /// </summary>
        public void UpdateLinksToChannel(LinkInvalidationSuggestedEventArgs args)
        {
            if (args.ChannelControl?.DataContext is ChannelViewModel channel && channel.Function != null)
            {
                if (args.Cause == LinkInvalidationCause.Removed)
                    channelControls.Remove(channel.Function.Id);
                else
                    channelControls[channel.Function.Id] = args.ChannelControl;
            }
            Redraw();
        }

        /// <summary>
        /// Draws every link again from the view models and the known channel places.
        /// </summary>
        public void Redraw()
        {
            Children.Clear();
            foreach (var link in Links ?? Enumerable.Empty<LinkViewModel>())
            {
                if (!link.CanShow)
                    continue;
                var node = new Point(link.X * Zoom, link.Y * Zoom);
                foreach (var member in link.Members)
                {
                    if (member.Function == null || !channelControls.TryGetValue(member.Function.Id, out var control) || !control.IsVisible)
                        continue;
                    var end = control.TranslatePoint(new Point(control.ActualWidth / 2, control.ActualHeight / 2), this);
                    Children.Add(new LinkControl(link, member, node, end));
                }
                var nodeControl = new LinkNodeControl(link);
                SetLeft(nodeControl, node.X - LinkNodeControl.Size / 2);
                SetTop(nodeControl, node.Y - LinkNodeControl.Size / 2);
                Children.Add(nodeControl);
            }
        }

        private static void OnLinksChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var canvas = (LinkCanvas)d;
            if (e.OldValue is INotifyCollectionChanged oldLinks)
                oldLinks.CollectionChanged -= canvas.OnLinksCollectionChanged;
            if (e.NewValue is INotifyCollectionChanged newLinks)
                newLinks.CollectionChanged += canvas.OnLinksCollectionChanged;
            canvas.Redraw();
        }

        private void OnLinksCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Redraw();
    }
}
