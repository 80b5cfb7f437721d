/*
 * Fixes the device type to Qgs4161 and its display name; response parsing, bus state and web
 * access come from QasDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Qgs4161 : QasDeviceBase
    {
        public Qgs4161(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qgs4161;
            DeviceTypeRendered = "QG/S4.16.1";
        }
    }
}
