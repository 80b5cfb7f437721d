/*
 * Configures the base discoverer for GM/A devices. It sends the shared DISCOVERY_SEARCH_REQUEST
 * text to port 1900, accepts replies containing "GM/A" and turns them into GmaDevice objects.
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
    public class GmaDiscoverer : SpecificIpDiscovererBase
    {
        public GmaDiscoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager,
            IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider) :
            base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            DiscoveryDestinationPort = 1900;
            DiscoveryString = "DISCOVERY_SEARCH_REQUEST\r\n\r\n";
            DiscoveryResponse = "DISCOVERY_SEARCH_RESPONSE\r\n";

            DeviceType = DeviceType.Gma;

            // Called last, once the port, the request and the expected response are all assigned.
            InitializeDiscoveryBytes();
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new GmaDevice(DeviceCommunication, NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string response)
        {
            // Case-sensitive substring test. IgsDiscoverer uses the same request and response
            // text, so this check is what tells the two apart. For example,
            // GuiTestIpDiscoverer.GmaResponse passes because it contains "GM/A 8.1".
            return response.Contains("GM/A");
        }
    }
}
