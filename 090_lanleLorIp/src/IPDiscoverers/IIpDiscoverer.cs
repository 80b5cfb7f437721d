using System;
using System.Collections.Generic;
using lanleLor.Utils;

namespace lanleLor.Ip.IPDiscoverers
{
    /// <summary>Searches the network for the devices of one search protocol.</summary>
    public interface IIpDiscoverer
    {
        event EventHandler<IIPDevice> OnDeviceDiscovered;
        event EventHandler OnDiscoveryFinished;

        IEnumerable<IIPDevice> DiscoveredDevices { get; }
        int SearchTimeout { get; set; }

        void Search();
        void Search(DeviceType deviceType);
        void Search(DeviceType deviceType, MACAddress macAddress);
    }
}
