/*
 * STAND-IN for the bus SDK (Cyteza.Falcon.Configuration): how to reach a bus interface (IP
 * tunneling or USB) and the settings of the interface itself.
 */
using System;
using Cyteza.Falcon.Discovery;
using Cyteza.Falcon.KnxnetIp;

namespace Cyteza.Falcon.Configuration
{
    public abstract class ConnectorParameters
    {
        public string Name { get; set; }

        public abstract string ToConnectionString();

        public override string ToString()
        {
            return ToConnectionString();
        }
    }

    public class IpTunnelingConnectorParameters : ConnectorParameters
    {
        public const int DefaultPort = 3671;

        public IpTunnelingConnectorParameters(string hostAddress, ushort ipPort = DefaultPort, IpProtocol protocolType = IpProtocol.Udp, bool useNat = false)
        {
            HostAddress = hostAddress ?? throw new ArgumentNullException(nameof(hostAddress));
            IpPort = ipPort;
            ProtocolType = protocolType;
            UseNat = useNat;
        }

        public string HostAddress { get; }

        public int IpPort { get; }

        public IpProtocol ProtocolType { get; }

        public bool UseNat { get; }

        public static IpTunnelingConnectorParameters FromDiscovery(IpDeviceDiscoveryResult result)
        {
            return new IpTunnelingConnectorParameters(result.DiscoveryEndpoint.Address.ToString(), (ushort)result.DiscoveryEndpoint.Port)
            {
                Name = result.FriendlyName,
            };
        }

        public override string ToConnectionString()
        {
            return $"Type=IpTunneling;HostAddress={HostAddress};HostPort={IpPort};ProtocolType={ProtocolType};UseNat={UseNat};Name={Name}";
        }
    }

    public class UsbConnectorParameters : ConnectorParameters
    {
        public string DevicePath { get; set; }

        public ushort? CytezaManufacturerId { get; set; }

        /// <summary>
        /// Individual address the interface uses on the bus, when it reports one.
        /// </summary>
        public IndividualAddress? PreferredAddressToOpen { get; set; }

        public static UsbConnectorParameters FromDiscovery(UsbDeviceDiscoveryResult result)
        {
            return new UsbConnectorParameters
            {
                Name = result.Name,
                DevicePath = result.DevicePath,
                CytezaManufacturerId = result.ManufacturerId,
                PreferredAddressToOpen = result.IndividualAddress,
            };
        }

        public override string ToConnectionString()
        {
            return $"Type=Usb;DevicePath={DevicePath};Name={Name}";
        }
    }

    public class BusInterfaceConfiguration
    {
        public IndividualAddress IndividualAddress { get; set; }
    }
}
