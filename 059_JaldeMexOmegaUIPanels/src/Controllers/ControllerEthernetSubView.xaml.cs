/*
 * Code-behind for the controller network view: a protocol choice, then address fields for IP,
 * mask, gateway and two DNS servers. It only loads the layout.
 */
using JaldeMex.Omega.Services;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Panels.Controllers
{
    /// <summary>
    /// Interaction logic for ControllerEthernetSubView.xaml
    /// </summary>
    public partial class ControllerEthernetSubView : UserControl
    {
        public ControllerEthernetSubView()
        {
            InitializeComponent();
        }
    }
}
