/*
 * Code-behind for the guide panel; it only loads the XAML, and its DataContext comes from the
 * parent's WizardControlViewModel binding.
 */
using System.Windows;
using System.Windows.Controls;
namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard
{
    /// <summary>
    /// Interaction logic for WizardControl.xaml
    /// </summary>
    public partial class WizardControl
    {
        public WizardControl()
        {
            InitializeComponent();
        }
    }
}
