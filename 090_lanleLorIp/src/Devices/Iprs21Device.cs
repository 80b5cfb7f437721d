/*
 * Models the Iprs21 router: all behaviour comes from Ipxs21DeviceBase, and the constructor only
 * sets the device type.
 */
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    using lanleLor.Base.Interfaces;

    public class Iprs21Device : Ipxs21DeviceBase
    {
        public Iprs21Device(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Iprs21;
        }
    }
}
