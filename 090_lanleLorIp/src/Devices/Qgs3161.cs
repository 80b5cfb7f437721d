/*
 * Fixes the device type to Qgs3161 and its display name; response parsing, bus state and web
 * access come from QasDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Qgs3161 : QasDeviceBase
    {
        public Qgs3161(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qgs3161;
            DeviceTypeRendered = "QG/S3.16.1";
        }
    }
}
