/*
 * Builds firmware updaters for devices. The operations factory and sleep service are injected once
 * and shared by every updater it hands out, while discovery service, branding and step metadata
 * are supplied per call.
 */
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Communication;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    internal class FirmwareUpdaterProvider : IFirmwareUpdaterProvider
    {
        private readonly IOperationsFactory _xxOperationsFactory;
        private readonly ISleepService _sleepService; 
        
        public FirmwareUpdaterProvider(IOperationsFactory xxOperationsFactory, ISleepService sleepService)
        {
            _xxOperationsFactory = xxOperationsFactory;
            _sleepService = sleepService;
        }

        public IXmlRpcFirmwareUpdater GetFirmwareUpdater(IUpdateableDevice unicastDevice, IDiscoveryService discoveryService, IBranding branding, UpdateStepsMetadata updateStepsMetadata)
        {
            // Each call returns a new polling updater instance.
            return new XmlRpcFirmwareUpdaterWithPooling(_xxOperationsFactory, _sleepService, discoveryService, branding, updateStepsMetadata);
        }
    }
}
