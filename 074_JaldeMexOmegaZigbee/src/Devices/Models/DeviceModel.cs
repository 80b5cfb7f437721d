/*
 * Plain data record pairing a display name with one model string and an array of model strings.
 */
namespace JaldeMex.Omega.Zigbee.Devices.Models
{
    public class DeviceModel
    {
        public string ModelHybrid { get; set; }
        public string[] ModelsDravanor { get; set; }
        public string Name { get; set; }
    }
}
