/*
 * Code-behind for the controller time-zone view: a labelled combo box with a warning row below. It
 * only loads the layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Panels.Controllers
{
    /// <summary>
    /// Interaction logic for ControllerDateTimeSubView.xaml
    /// </summary>
    public partial class ControllerDateTimeSubView : UserControl
    {

        public ControllerDateTimeSubView()
        {
            InitializeComponent();

        }
    }
}
