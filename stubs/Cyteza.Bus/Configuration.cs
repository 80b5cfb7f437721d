// Stand-in for the bus SDK's connector parameters (USB and IP interfaces).
using System.Net;
using Cyteza.Bus.Common.Configuration;
using Cyteza.Falcon.ManufacturerSdk;

namespace Cyteza.Bus.Common.Configuration
{
    public abstract class ConnectorParameters
    {
        public string Name { get; set; }
    }

    public class UsbConnectorParameters : ConnectorParameters
    {
        public int? DeviceIndex { get; set; }
        public string PreferredAddressToOpen { get; set; }
    }
}

namespace Cyteza.Bus.Common.CytezaIp
{
    public class CytezaIpTunnelingConnectorParameters : ConnectorParameters
    {
        public CytezaIpTunnelingConnectorParameters(string ipAddress, int port)
        {
            IpAddress = ipAddress;
            Port = port;
            Name = ipAddress;
        }

        public CytezaIpTunnelingConnectorParameters(DiscoveryResult discoveryResult, bool natAware)
            : this(discoveryResult.IpAddress.ToString(), discoveryResult.IpPort)
        {
            Name = discoveryResult.FriendlyName;
        }

        public string IpAddress { get; }
        public int Port { get; }
    }

    public class CytezaIpRoutingConnectorParameters : ConnectorParameters
    {
        public CytezaIpRoutingConnectorParameters(string multicastAddress, IndividualAddress individualAddress, string localIpAddress)
        {
            MulticastAddress = multicastAddress;
            IndividualAddress = individualAddress;
            LocalIpAddress = localIpAddress;
            Name = multicastAddress;
        }

        public string MulticastAddress { get; }
        public IndividualAddress IndividualAddress { get; }
        public string LocalIpAddress { get; }
    }
}
