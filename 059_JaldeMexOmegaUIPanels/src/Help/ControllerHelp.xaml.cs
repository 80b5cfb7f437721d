/*
 * Code-behind for a scrolling controller help page of seven text steps, three of them with an
 * image. It only loads that layout.
 */
using System.Windows.Controls;
using JaldeMex.Omega.Common.Toolkit.Extensions;

namespace JaldeMex.Omega.UI.Panels.Help
{
    /// <summary>
    /// Interaction logic for ControllerHelp.xaml
    /// </summary>
    public partial class ControllerHelp : UserControl
    {
        public ControllerHelp()
        {
            InitializeComponent();
        }
    }
}
