/*
 * Lists the parameters read from a device, as name and value.
 */
using System.Windows.Controls;

namespace JaldeMex.Omega.Zigbee.UI.Dialogs
{
    public partial class DeviceParametersControl : UserControl
    {
        public DeviceParametersControl(DeviceParametersViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
