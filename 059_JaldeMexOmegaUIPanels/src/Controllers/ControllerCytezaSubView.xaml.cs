/*
 * Code-behind that only loads the read-only mode box and CYTEZA address control.
 */
namespace JaldeMex.Omega.UI.Panels.Controllers
{
    using System.Windows.Controls;

    public partial class ControllerCytezaSubView : UserControl
    {
        public ControllerCytezaSubView()
        {
            this.InitializeComponent();
        }
    }
}
