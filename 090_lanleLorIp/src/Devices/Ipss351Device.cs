/*
 * Specializes SecureIpDevice with device type Ipss351 and secure mode disabled at construction, so
 * ReadUnicastConfiguration goes on to query unicast settings unless the mode changes later.
 * SetManufacturerCode returns true without calling SecureIpDevice, so this type skips both the
 * development-build check and the base implementation.
 */
using System.Net.Sockets;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Exceptions;
using lanleLor.Ip.Firmware.Firmwares;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Utils;

namespace lanleLor.Ip.Devices
{
    public class Ipss351Device : SecureIpDevice
    {
        public Ipss351Device(IIPDeviceComunication deviceComunication,
            IOperationsFactory iprs3XxOperationsFactory,
            IDeviceAccess deviceAccess,
            IUnicastGroupManager unicastGroupManager,
            Manufacturer manufacturer,
            INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication,
                iprs3XxOperationsFactory,
                deviceAccess,
                unicastGroupManager,
                manufacturer,
                networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Ipss351;
            SecureMode = SecureMode.Disabled;
        }

        public override bool SetManufacturerCode(Manufacturer manufacturer, BrandingMode brandingMode) => true;
    }
}
