/*
 * Edits a device's name and location (DeviceConfigurationViewModel) and applies them on the gateway.
 */
using System.Windows.Controls;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Zigbee.UI.Devices.Views;
using JaldeMex.Omega.Zigbee.UI.ViewModels;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;

namespace JaldeMex.Omega.Zigbee.UI.Dialogs
{
    public partial class DeviceConfigurationControl : UserControl
    {
        public DeviceConfigurationControl(CommonDeviceViewModel device)
        {
            InitializeComponent();
            DataContext = new DeviceConfigurationViewModel(device, DIHelper.GetRequiredService<IZigbeeHttpClient>() as IZigbeeHttpClient);
        }
    }
}
