/*
 * Plain data record describing one device model: its group, model key, commercial references and
 * details.
 */
namespace JaldeMex.Omega.UI.Zigbee.Devices.Types
{
    public class ZigbeeDeviceInfo
    {
        public int? GroupId { get; set; }

        public string ModelHybrid { get; set; }

        public string[] CommercialReferences { get; set; }

        public string Detail { get; set; }
    }
}
