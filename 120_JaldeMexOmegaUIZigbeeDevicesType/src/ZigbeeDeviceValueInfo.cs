/*
 * A label and value pair, returned by the provider's GetDeviceValueInfo for display.
 */
namespace JaldeMex.Omega.UI.Zigbee.Devices.Types
{
    public class ZigbeeDeviceValueInfo
    {
        public string Label { get; set; }

        public string Value { get; set; }
    }
}
