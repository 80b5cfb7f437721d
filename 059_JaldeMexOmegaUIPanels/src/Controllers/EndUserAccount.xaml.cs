/*
 * Code-behind for the user-account list. It forwards mouse-wheel events from the list to its
 * parent element, so scrolling over the list moves the surrounding container.
 */
namespace JaldeMex.Omega.UI.Panels.Controllers
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for EndUserAccount.xaml
    /// </summary>
    public partial class EndUserAccount : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndUserAccount" /> class.
        /// </summary>
        public EndUserAccount()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the PreviewMouseWheel event of the UserAccountsListView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseWheelEventArgs" /> instance containing the event data.</param>
        private void UserAccountsListView_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Events already handled elsewhere are left alone; otherwise the original is marked
            // handled so the list does not consume the scroll.
            if (!e.Handled)
            {
                e.Handled = true;
                // The copy keeps the same mouse device, timestamp and delta, so the parent scrolls
                // by the same amount.
                var newEventArgs = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                newEventArgs.RoutedEvent = MouseWheelEvent;
                newEventArgs.Source = sender;
                var parent = ((Control)sender).Parent as UIElement;
                if (parent != null)
                {
                    // If the parent is null or not a UIElement, the event is dropped and nothing
                    // scrolls.
                    parent.RaiseEvent(newEventArgs);
                }
            }
        }
    }
}
