/*
 * Code-behind for the Zigbee sub-view; it only builds the XAML-defined controls, with no logic of
 * its own.
 */
namespace JaldeMex.Omega.UI.Panels.Controllers
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ControllerZigbeeSubView.xaml
    /// </summary>
    public partial class ControllerZigbeeSubView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControllerZigbeeSubView" /> class.
        /// </summary>
        public ControllerZigbeeSubView()
        {
            this.InitializeComponent();
        }
    }
}
