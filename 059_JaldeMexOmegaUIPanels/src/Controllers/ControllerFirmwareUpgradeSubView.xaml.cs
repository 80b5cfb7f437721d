/*
 * Code-behind that only loads the firmware-upgrade checkbox, version text and two warning rows.
 */
namespace JaldeMex.Omega.UI.Panels.Controllers
{
    using System.Windows.Controls;

    public partial class ControllerFirmwareUpgradeSubView : UserControl
    {
        public ControllerFirmwareUpgradeSubView()
        {
            this.InitializeComponent();
        }
    }
}
