/*
 * Carries the top-left of the dragged preview, in zoomed pixels, with SelectionResizeEvent; the
 * control raises it on each mouse move of a resize or a move.
 */
using System.Windows;

namespace JaldeMex.Omega.UI.Design.Controls
{
    /// <summary>
    /// Holds data for <see cref="SelectionResizeControl.SelectionResizeEvent"/>.
    /// </summary>
    public class SelectionResizeEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The X coordinate in graphical coordinates.
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// The Y coordinate in graphical coordinates.
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// Only code in this assembly can create it.
        /// </summary>
        internal SelectionResizeEventArgs(double x, double y, object source, RoutedEvent routedEvent) : base(routedEvent, source)
        {
            this.X = x;
            this.Y = y;
        }
    }
}
