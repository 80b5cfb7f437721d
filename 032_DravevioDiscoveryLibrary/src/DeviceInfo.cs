/*
 * Describes one discovered device by address, friendly name, MAC address, optional properties and
 * description blocks, all set in the constructor. Only LocalInterfaceIPAddress can change
 * afterwards, and only from inside the library; the client sets it to the local address of the
 * socket that received the reply.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using Dravevio.DiscoveryLibrary.Cyteza.Dibs;

namespace Dravevio.DiscoveryLibrary
{
    public class DeviceInfo
    {
        public DeviceInfo(
            IPAddress ipAddress,
            string deviceFriendlyName,
            PhysicalAddress physicalAddress,
            ICollection<Property> properties,
            IEnumerable<DibBlock> dibs = null)
        {
            IPAddress = ipAddress;
            DeviceFriendlyName = deviceFriendlyName;
            MacAddress = physicalAddress;
            Properties = properties;
            Dibs = dibs;
        }

        public IPAddress IPAddress { get; }

        public string DeviceFriendlyName { get; }

        public ICollection<Property> Properties { get; }

        public IEnumerable<DibBlock> Dibs { get; }

        public IPAddress LocalInterfaceIPAddress { get; internal set; }

        internal PhysicalAddress MacAddress { get; }
    }
}
