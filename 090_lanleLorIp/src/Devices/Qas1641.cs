/*
 * Fixes the device type to Qas1641 and its display name; response parsing, bus state and web
 * access come from QasDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Qas1641 : QasDeviceBase
    {
        public Qas1641(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas1641;
            DeviceTypeRendered = "QA/S1.64.1";
        }
    }
}
