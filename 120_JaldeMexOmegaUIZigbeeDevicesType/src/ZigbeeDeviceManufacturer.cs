/*
 * Zigbee manufacturer codes, passed with attribute checks and reads. 0x105E is 4190.
 */
namespace JaldeMex.Omega.UI.Zigbee.Devices.Types
{
    public enum ZigbeeDeviceManufacturer
    {
        JaldeMex = 0x105E,
    }
}
