/*
 * Carries the clicked ZoneViewModel with a routed event; the zone is set once when the arguments
 * are created and handlers cannot replace it.
 */
using System.Windows;
using JaldeMex.Omega.UI.Design.Domains;

namespace JaldeMex.Omega.UI.Design.Controls
{
    /// <summary>
    /// Holds data for a routed event raised when a zone is clicked.
    /// </summary>
    public class ZoneClickedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// The zone that was clicked.
        /// </summary>
        public ZoneViewModel Zone { get; private set; }

        /// <summary>
        /// Only code in this assembly can create it.
        /// </summary>
        internal ZoneClickedEventArgs(ZoneViewModel zone, object source, RoutedEvent routedEvent) : base(routedEvent, source)
        {
            this.Zone = zone;
        }
    }
}
