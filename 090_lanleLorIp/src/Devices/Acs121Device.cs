/*
 * Fixes the device type to Acs121; discovery parsing, bus state, programming mode and web access
 * all come from AcsDeviceBase.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;

namespace lanleLor.Ip.Devices
{
    public class Acs121Device : AcsDeviceBase
    {
        public Acs121Device(IIPDeviceComunication deviceComunication, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(DeviceType.Acs121, deviceComunication, networkInterfacesInformationProvider)
        {
        }
    }
}
