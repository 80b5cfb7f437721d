/*
 * Reuses the Ipss21Discoverer behaviour and changes only the device type, the reply check and the
 * device it creates. It accepts IPR/S 2.5 and 3.1.1 replies and builds Iprs311Device objects wired
 * with the operations factory, device access and unicast group manager supplied by
 * DiscovererFactory.
 */
using lanleLor.Utils.Pool;
using System.Net;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.IPDiscoverers
{
    internal class Iprs311Discoverer : Ipss21Discoverer
    {
        private readonly IOperationsFactory _iprs3XxOperationsFactory;
        private readonly IDeviceAccess _deviceAccess;
        private readonly IUnicastGroupManager _unicastGroupManager;

        internal Iprs311Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager,
            IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, IOperationsFactory xxOperationsFactory,
            IDeviceAccess deviceAccess, IUnicastGroupManager unicastGroupManager, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            _deviceAccess = deviceAccess;
            _iprs3XxOperationsFactory = xxOperationsFactory;
            // Assigned after the base constructor has run, so it replaces whatever device type the
            // base set.
            DeviceType = DeviceType.Iprs311;
            _unicastGroupManager = unicastGroupManager;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Iprs311Device(DeviceCommunication, _iprs3XxOperationsFactory, _deviceAccess, _unicastGroupManager, NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string line)
        {
            // Passes if either version substring is present. For example, "IPR/S 2.1.0117" from
            // GuiTestIpDiscoverer.IprsResponse0 fails both tests, while a line containing "IPR/S
            // 3.1.1" passes.
            return line.Contains("IPR/S 2.5") || line.Contains("IPR/S 3.1.1");
        }
    }
}
