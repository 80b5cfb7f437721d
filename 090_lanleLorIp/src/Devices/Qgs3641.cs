/*
 * Fixes the device type to Qgs3641 and its display name; response parsing, bus state and web
 * access come from QasDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Qgs3641 : QasDeviceBase
    {
        public Qgs3641(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qgs3641;
            DeviceTypeRendered = "QG/S3.64.1";
        }
    }
}
