/*
 * Code-behind that only loads the mobile-app texts, user-guide link and cloud checkboxes.
 */
namespace JaldeMex.Omega.UI.Panels.Controllers
{
    using System.Windows.Controls;

    public partial class ControllerMobileAppSubView : UserControl
    {
        public ControllerMobileAppSubView()
        {
            this.InitializeComponent();
        }
    }
}
