/*
 * Fixes the device type to Qas3641 and its display name; response parsing, bus state and web
 * access come from QasDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Qas3641 : QasDeviceBase
    {
        public Qas3641(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Qas3641;
            DeviceTypeRendered = "QA/S3.64.1.1";
        }
    }
}
