/*
 * Code-behind for the network open/close view; its constructor only loads the view's markup.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.Zigbee.UI.Controls
{
    /// <summary>
    /// UI control to control Zigbee network (open/close).
    /// </summary>
    public partial class ZigbeeNetworkControl : UserControl
    {
        public ZigbeeNetworkControl()
        {
            InitializeComponent();
        }
    }

}
