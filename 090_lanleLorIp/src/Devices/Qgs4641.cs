/*
 * Fixes the device type to Qgs4641 and its display name; response parsing, bus state and web
 * access come from QasDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Qgs4641 : QasDeviceBase
    {
        public Qgs4641(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qgs4641;
            DeviceTypeRendered = "QG/S4.64.1";
        }
    }
}
