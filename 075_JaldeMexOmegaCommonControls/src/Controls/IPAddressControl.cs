/*
 * A text box for an IPv4 address (the controller's Ethernet settings): it takes digits and dots
 * only, and Address gives the typed text as an address (null while it is not one).
 */
using System.Linq;
using System.Net;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldeMex.Omega.Common.Controls.Controls
{
    public class IPAddressControl : TextBox
    {
        public IPAddress Address
        {
            get { return Text.Count(c => c == '.') == 3 && IPAddress.TryParse(Text, out var address) ? address : null; }
            set { Text = value?.ToString() ?? string.Empty; }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = e.Text.Any(c => !char.IsDigit(c) && c != '.');
            base.OnPreviewTextInput(e);
        }
    }
}
