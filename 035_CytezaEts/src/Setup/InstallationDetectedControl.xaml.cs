/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML-declared layout.
 */
using System.Windows.Controls;

namespace Cyteza.Ets.Setup
{
    /// <summary>
    /// Interaction logic for InstallationDetectedControl.xaml
    /// </summary>
    public partial class InstallationDetectedControl : UserControl
    {
        public InstallationDetectedControl()
        {
            // Without this call, the control's XAML content never loads.
            InitializeComponent();
        }
    }
}
