/*
 * Models the Ipss21 device on Ipxs21DeviceBase, setting its type and allowing it to be added to
 * other devices' unicast tables.
 */
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    using lanleLor.Base.Interfaces;

    public class Ipss21Device : Ipxs21DeviceBase
    {
        public Ipss21Device(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Ipss21;
            CanBeAddedToUnicastTable = true;
        }
    }
}
