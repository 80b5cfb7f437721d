/*
 * The line of one link member: from the link's node to the member channel. A click on it raises
 * LinkClicked with the link and the channel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using JaldeMex.Omega.UI.Design.OmegaProduct;

namespace JaldeMex.Omega.UI.Design.Controls
{
    public class LinkControl : UserControl
    {
        public static readonly RoutedEvent LinkClickedEvent =
            EventManager.RegisterRoutedEvent("LinkClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LinkControl));

        public LinkControl(LinkViewModel link, ChannelViewModel channel, Point from, Point to)
        {
            Link = link;
            Channel = channel;
            Content = new Line
            {
                X1 = from.X, Y1 = from.Y, X2 = to.X, Y2 = to.Y,
                Stroke = link.IsSelected ? Brushes.DodgerBlue : Brushes.DimGray,
                StrokeThickness = link.IsSelected ? 3 : 2,
                Opacity = link.Opacity,
            };
        }

        public LinkViewModel Link { get; }
        public ChannelViewModel Channel { get; }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            RaiseEvent(new LinkClickedEventArgs(LinkClickedEvent, this, Link, Channel));
            e.Handled = true;
        }
    }

    /// <summary>
    /// The node of a link, where its member lines meet; it can be dragged (see DesignView). A click
    /// raises LinkClicked with the link.
    /// </summary>
    public class LinkNodeControl : UserControl
    {
        public const double Size = 14;

        public static readonly RoutedEvent LinkClickedEvent =
            EventManager.RegisterRoutedEvent("LinkClicked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LinkNodeControl));

        public LinkNodeControl(LinkViewModel link)
        {
            Link = link;
            DataContext = link;
            Content = new Ellipse
            {
                Width = Size, Height = Size,
                Fill = link.IsSelected ? Brushes.DodgerBlue : Brushes.DimGray,
                Opacity = link.Opacity,
            };
            ToolTip = link.MultifloorLinkNodeId ?? link.CoreLink?.Name;
        }

        public LinkViewModel Link { get; }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            RaiseEvent(new LinkClickedEventArgs(LinkClickedEvent, this, Link, null));
            e.Handled = true;
        }
    }
}
