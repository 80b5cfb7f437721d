/*
 * Code-behind for a scrolling topology help page: one step of text with two images, then a note.
 * It only loads the layout.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Panels.Help
{
    /// <summary>
    /// Interaction logic for TopologyHelp.xaml
    /// </summary>
    public partial class TopologyHelp : UserControl
    {
        public TopologyHelp()
        {
            InitializeComponent();
        }

    }
}
