/*
 * Fixes the device type to Qas4161 and its display name; response parsing, bus state and web
 * access come from QasDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Qas4161 : QasDeviceBase
    {
        public Qas4161(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas4161;
            DeviceTypeRendered = "QA/S4.16.1";
        }
    }
}
