/*
 * Fixes the device type to Qas1161 and its display name; response parsing, bus state and web
 * access come from QasDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Qas1161 : QasDeviceBase
    {
        public Qas1161(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas1161;
            DeviceTypeRendered = "QA/S1.16.1";
        }
    }
}
