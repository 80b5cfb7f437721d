/*
 * The request that a settings screen passes to the queryValue callback of
 * GetParametersContentAsync.
 */
using System.Collections.Generic;

namespace JaldeMex.Omega.UI.Zigbee.Devices.Types
{
    public class ZigbeeParameterCallbackInfo
    {
        public string IeeeAddress { get; set; }

        public int? Endpoint { get; set; }

        public List<string> AttributeNames { get; set; }

        /// <summary>
        /// If left unset, this reads as Basic, the enum's zero member.
        /// </summary>
        public ZigbeeDeviceCluster Cluster { get; set; }

        public ZigbeeDeviceManufacturer? Manufacturer { get; set; }
    }
}
