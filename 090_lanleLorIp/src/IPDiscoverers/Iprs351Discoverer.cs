/*
 * Builds on Ipss21Discoverer like Iprs311Discoverer does, and changes only the device type, the
 * reply check and the device it creates. It accepts replies naming IPR/S 3.5.1 and creates
 * Iprs351Device objects with the operations factory, device access, unicast group manager and a
 * fixed manufacturer value.
 */
using lanleLor.Utils.Pool;
using System.Net;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.IPDiscoverers
{
    internal class Iprs351Discoverer : Ipss21Discoverer
    {
        private readonly IUnicastGroupManager _unicastGroupManager;
        private readonly IOperationsFactory _iprs3XxOperationsFactory;
        private readonly IDeviceAccess _deviceAccess;

        internal Iprs351Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager,
            IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, IOperationsFactory xxOperationsFactory,
            IDeviceAccess deviceAccess, IUnicastGroupManager unicastGroupManager, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            _deviceAccess = deviceAccess;
            // Set after the base constructor, which overrides the base device type.
            DeviceType = DeviceType.Iprs351;
            _iprs3XxOperationsFactory = xxOperationsFactory;
            _unicastGroupManager = unicastGroupManager;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            // Passes the same Manufacturer value for every device this discoverer creates.
            return new Iprs351Device(DeviceCommunication, _iprs3XxOperationsFactory, _deviceAccess, _unicastGroupManager, Manufacturer.DRAVEVIO, NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string line)
        {
            // Only the 3.5.1 substring passes. For example, a line containing "IPR/S 3.1.1" fails
            // here but matches Iprs311Discoverer.
            return line.Contains("IPR/S 3.5.1");
        }
    }
}
