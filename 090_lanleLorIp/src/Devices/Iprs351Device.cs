/*
 * Models the Iprs351 router on top of SecureIpDevice and exposes unicast operations through
 * IUnicastDevice. The constructor sets its device type and starts with secure mode disabled.
 */
using lanleLor.Ip.Communication;
using lanleLor.Ip.IPRS30;
using lanleLor.Ip.IPRS30.Interfaces;
using lanleLor.Ip.IPRS30.Types;
using lanleLor.Base;
using lanleLor.Base.Interfaces.Communication;
using DeviceType = lanleLor.Ip.DeviceType;
using lanleLor.Base.Interfaces;

namespace lanleLor.Ip.Devices
{
    public class Iprs351Device : SecureIpDevice, IUnicastDevice
    {
        public Iprs351Device(IIPDeviceComunication deviceComunication,
            lanleLor.Ip.Communication.IOperationsFactory iprs3XxOperationsFactory, IDeviceAccess deviceAccess, IUnicastGroupManager unicastGroupManager, Manufacturer manufacturer, INetworkInterfacesInformationProvider networkInterfacesInformationProvider)
            : base(deviceComunication, iprs3XxOperationsFactory, deviceAccess, unicastGroupManager, manufacturer, networkInterfacesInformationProvider)
        {
            DeviceType = DeviceType.Iprs351;
            SecureMode = SecureMode.Disabled;
        }

        /// <summary>
        /// Returns true without writing anything to the device, so any branding request counts as
        /// successful for this type whatever manufacturer or mode is passed.
        /// </summary>
        public override bool SetManufacturerCode(Base.Manufacturer manufacturer, BrandingMode brandingMode)
        {
            return true;
        }
    }
}
