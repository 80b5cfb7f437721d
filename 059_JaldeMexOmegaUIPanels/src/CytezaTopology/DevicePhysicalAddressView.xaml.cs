/*
 * Hosts the bus address edit form and binds it to a DevicePhysicalAddressViewModel created for the
 * given device.
 */
using JaldeMex.Omega.Services.CytezaTopology.Models;
using System.Windows.Controls;

namespace JaldeMex.Omega.UI.Panels.CytezaTopology
{
    public partial class DevicePhysicalAddressView : UserControl
    {
        public DevicePhysicalAddressView(CytezaDevice device)
        {
            InitializeComponent();
            this.DataContext = new DevicePhysicalAddressViewModel(device);
        }
    }
}
