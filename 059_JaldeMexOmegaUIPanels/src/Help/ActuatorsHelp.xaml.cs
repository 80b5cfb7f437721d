/*
 * Code-behind for a scrolling help page of five steps, each with wrapped text and images. It only
 * loads that layout.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Panels.Help
{
    /// <summary>
    /// Interaction logic for ActuatorsHelp.xaml
    /// </summary>
    public partial class ActuatorsHelp : UserControl
    {
        public ActuatorsHelp()
        {
            InitializeComponent();
        }
    }
}
