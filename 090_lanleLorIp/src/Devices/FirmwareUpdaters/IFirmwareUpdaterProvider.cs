/*
 * Supplies the XML-RPC firmware updater for one updateable device, built from the discovery
 * service, the branding and the update step metadata. The device type comes from the IPRS30
 * namespace.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Interfaces;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public interface IFirmwareUpdaterProvider
    {
        IXmlRpcFirmwareUpdater GetFirmwareUpdater(IPRS30.IUpdateableDevice unicastDevice, 
            IDiscoveryService discoveryService, IBranding branding, UpdateStepsMetadata updateStepsMetadata);
    }
}
