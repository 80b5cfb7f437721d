/*
 * Fixes the device type to Acs111; discovery parsing, bus state, programming mode and web access
 * all come from AcsDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Acs111Device : AcsDeviceBase
    {
        public Acs111Device(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(DeviceType.Acs111, deviceComunication, networkInterfacesInformationProvider)
        {
        }
    }
}
