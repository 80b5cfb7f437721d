/*
 * STAND-IN for the bus SDK (Cyteza.Falcon.Discovery): what an IP search or the USB enumeration
 * reports about one bus interface.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Cyteza.Falcon.KnxnetIp;

namespace Cyteza.Falcon.Discovery
{
    public class IpDeviceDiscoveryResult
    {
        private readonly IList<ServiceFamily> serviceFamilies;

        public IpDeviceDiscoveryResult(string friendlyName, IPEndPoint discoveryEndpoint, IPAddress localIPAddress,
            IndividualAddress individualAddress, PhysicalAddress macAddress, IPAddress multicastAddress, IEnumerable<ServiceFamily> serviceFamilies)
        {
            FriendlyName = friendlyName;
            DiscoveryEndpoint = discoveryEndpoint;
            LocalIPAddress = localIPAddress;
            IndividualAddress = individualAddress;
            MacAddress = macAddress;
            MulticastAddress = multicastAddress;
            this.serviceFamilies = serviceFamilies.ToList();
        }

        public string FriendlyName { get; }

        /// <summary>
        /// Address and port the interface answered from.
        /// </summary>
        public IPEndPoint DiscoveryEndpoint { get; }

        /// <summary>
        /// Address of this machine's network card that received the answer.
        /// </summary>
        public IPAddress LocalIPAddress { get; }

        public IndividualAddress IndividualAddress { get; }

        public PhysicalAddress MacAddress { get; }

        public IPAddress MulticastAddress { get; }

        /// <summary>
        /// Whether the interface offers the service family at the given version or above.
        /// </summary>
        public bool Supports(ServiceFamily serviceFamily, int version)
        {
            return version >= 1 && serviceFamilies.Contains(serviceFamily);
        }

        public string ToConnectionString()
        {
            return $"Type=IpTunneling;HostAddress={DiscoveryEndpoint.Address};HostPort={DiscoveryEndpoint.Port};ProtocolType=Udp;Name={FriendlyName}";
        }

        public override string ToString()
        {
            return $"{FriendlyName} ({DiscoveryEndpoint}, {IndividualAddress})";
        }
    }

    public class UsbDeviceDiscoveryResult
    {
        public UsbDeviceDiscoveryResult(string devicePath, string name, ushort? manufacturerId, IndividualAddress? individualAddress)
        {
            DevicePath = devicePath;
            Name = name;
            ManufacturerId = manufacturerId;
            IndividualAddress = individualAddress;
        }

        public string DevicePath { get; }

        public string Name { get; }

        public ushort? ManufacturerId { get; }

        public IndividualAddress? IndividualAddress { get; }

        public override string ToString()
        {
            return $"{Name} ({DevicePath})";
        }
    }
}
