/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML-declared layout.
 */
using System.Windows.Controls;

namespace Cyteza.Ets.Setup
{
    /// <summary>
    /// Interaction logic for InstallationCompleteControl.xaml
    /// </summary>
    public partial class InstallationCompleteControl : UserControl
    {
        public InstallationCompleteControl()
        {
            // Without this call, the control's XAML content never loads.
            InitializeComponent();
        }
    }
}
