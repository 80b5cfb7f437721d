/*
 * Discovers devices with the same port, probe string and expected response as Ipss21Discoverer,
 * changing only the device type, the accepted identification lines and the device that is created,
 * which also receives an operations factory and device access.
 */
using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Firmware;
using lanleLor.Ip.Interfaces;
using lanleLor.Utils.Pool;
using System.Net;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Ip.IPDiscoverers
{
    internal class Ipss311Discoverer : Ipss21Discoverer
    {
        private readonly IOperationsFactory _iprs3XxOperationsFactory;
        private readonly IDeviceAccess _deviceAccess;

        internal Ipss311Discoverer(IResourcesPool<IPEndPoint, IUdpCustomClient> udpClientManager, IFirmwareProvider firmwareProvider, IIPDeviceComunication deviceComunication, IOperationsFactory xxOperationsFactory, IDeviceAccess deviceAccess, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(udpClientManager, firmwareProvider, deviceComunication, networkInterfacesInformationProvider)
        {
            // This is set after the base constructor has already built DiscoveryBytes, so the
            // probe bytes stay those of the base class.
            DeviceType = DeviceType.Ipss311;
            _iprs3XxOperationsFactory = xxOperationsFactory;
            _deviceAccess = deviceAccess;
        }

        public override IpDevice GetNewDeviceInstance()
        {
            return new Ipss311Device(DeviceCommunication, _iprs3XxOperationsFactory, _deviceAccess, NetworkInterfacesInformationProvider);
        }

        public override bool InitialAccept(string line)
        {
            // Replaces the base check instead of extending it, so "IPS/S 2.1" and bootloader lines
            // are not accepted here.
            return line.Contains("IPS/S 2.5") || line.Contains("IPS/S 3.1.1");
        }
    }
}
