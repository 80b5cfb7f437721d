/*
 * Loads the XAML layout for the individual address check, with address box, check button, spinner,
 * status labels, result grids and device action buttons.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Tools.IdentifyDevice
{
    /// <summary>
    /// Interaction logic for IndividualAddressCheckView.xaml
    /// </summary>
    public partial class IndividualAddressCheckView : UserControl
    {
        public IndividualAddressCheckView()
        {
            InitializeComponent();
        }
    }
}
