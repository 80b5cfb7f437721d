/*
 * Sets up UDP discovery for one device type. The constructor assigns the discovery port, the
 * request text and the device type, chooses the line state to keep during updates from the current
 * branding, and then builds the probe bytes. Responses that pass InitialAccept become AbasDevice
 * instances through GetNewDeviceInstance.
 */
using System;
using System.Net;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;
using lanleLor.Utils.Pool;

namespace lanleLor.Ip.IPDiscoverers
{
    internal class AbasDiscoverer : SpecificIpDiscovererBase
    {
        private readonly IIPDeviceComunication _deviceComunication;
        private readonly IOperationsFactory _operationsFactory;
        private readonly CytezaTpLineRequiredStateDuringUpdate _desiredCytezaTpLineStateDuringUpdate;

        public AbasDiscoverer(
                IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager,
                IFirmwareProvider firmwareProvider,
                IIPDeviceComunication deviceComunication,
                IOperationsFactory xxOperationsFactory,
                IBranding branding,
                INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
                : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            _deviceComunication = deviceComunication;
            _operationsFactory = xxOperationsFactory;
            // Dravevio branding keeps the line connected during updates; every other branding
            // keeps it disconnected.
            _desiredCytezaTpLineStateDuringUpdate = branding.CurrentBranding == BrandingMode.Dravevio ? CytezaTpLineRequiredStateDuringUpdate.Connected : CytezaTpLineRequiredStateDuringUpdate.Disconnected;
            DiscoveryDestinationPort = 1900;
            DiscoveryString = "DISCOVERY_SEARCH_REQUEST\r\n\r\n";
            DeviceType = DeviceType.Abas;

            // Runs last, after the port, request text and device type are assigned.
            InitializeDiscoveryBytes();
        }

        public override IpDevice GetNewDeviceInstance()
        {
            // Each new device gets the line state chosen at construction.
            return new AbasDevice(_deviceComunication, _operationsFactory, NetworkInterfacesInformationProvider) { CytezaTpLineRequiredStateDuringUpdate = _desiredCytezaTpLineStateDuringUpdate };
        }

        public override bool InitialAccept(string response)
        {
            // "IPR/S 3.1.1" is excluded explicitly because it also contains "IPR/S 3.1". So "IPR/S
            // 3.1.0" is accepted, a response with only "IPR/S 3.1.1" is rejected, and any response
            // with "ABA/S 1.2.1" is accepted.
            return response.Contains("ABA/S 1.2.1") || (!response.Contains("IPR/S 3.1.1") && response.Contains("IPR/S 3.1"));
        }
    }
}
