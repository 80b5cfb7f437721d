/*
 * Configures the base discoverer for IG/S gateways. The shared DISCOVERY_SEARCH_REQUEST goes to
 * port 1900, and replies containing "IG/S" are accepted and become IgsDevice objects.
 */
using lanleLor.Utils.Pool;
using System.Net;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using System;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.IPDiscoverers
{
    internal class IgsDiscoverer : SpecificIpDiscovererBase
    {
        public IgsDiscoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager,
            IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) :
            base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DiscoveryDestinationPort = 1900;
            DiscoveryString = "DISCOVERY_SEARCH_REQUEST\r\n\r\n";
            DiscoveryResponse = "DISCOVERY_SEARCH_RESPONSE\r\n";

            DeviceType = DeviceType.Igs;

            // Called after the port, the request and the expected response are assigned.
            InitializeDiscoveryBytes();
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new IgsDevice(DeviceCommunication, NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            // Case-sensitive substring test. GmaDiscoverer uses the same request and response
            // text, so this is what separates the two. For example,
            // GuiTestIpDiscoverer.IgsResponse passes because it contains "IG/S 1.1".
            return response.Contains("IG/S");
        }
    }
}
