/*
 * Models the Iprs311 router as a unicast-capable device. All unicast, firmware and runtime
 * behaviour comes from Iprs3xxDeviceBase, and the constructors only set the device type.
 */
using System.Net;
using lanleLor.Ip.Communication;
using lanleLor.Ip.IPRS30;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.Devices
{
    public class Iprs311Device : Iprs3xxDeviceBase, IUnicastDevice
    {
        public Iprs311Device(IIPDeviceComunication deviceComunication,
            lanleLor.Ip.Communication.IOperationsFactory iprs3XxOperationsFactory, IDeviceAccess deviceAccess, IUnicastGroupManager unicastGroupManager, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, iprs3XxOperationsFactory, deviceAccess, unicastGroupManager, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Iprs311;
        }

        /// <summary>
        /// With a known address, the base also builds the unicast and firmware XML-RPC proxies on
        /// ports 19002 and 19003 at once, before runtime initialisation creates them again.
        /// </summary>
        public Iprs311Device(IIPDeviceComunication deviceComunication,
            lanleLor.Ip.Communication.IOperationsFactory iprs3XxOperationsFactory,
            IPAddress ipAddress, IDeviceAccess deviceAccess, IUnicastGroupManager unicastGroupManager, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, iprs3XxOperationsFactory, ipAddress, deviceAccess, unicastGroupManager, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Iprs311;
        }
    }
}
