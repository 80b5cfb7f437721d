/*
 * Code-behind that only loads the type, name, language and admin-password fields with messages.
 */
namespace JaldeMex.Omega.UI.Panels.Controllers
{
    using System.Windows.Controls;

    public partial class ControllerParametersSubView : UserControl
    {
        public ControllerParametersSubView()
        {
            this.InitializeComponent();
        }
    }
}
