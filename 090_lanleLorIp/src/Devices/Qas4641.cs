/*
 * Fixes the device type to Qas4641 and its display name; response parsing, bus state and web
 * access come from QasDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Qas4641 : QasDeviceBase
    {
        public Qas4641(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas4641;
            DeviceTypeRendered = "QA/S4.64.1";
        }
    }
}
