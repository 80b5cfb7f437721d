/*
 * Pairs each updatable device with a firmware updater from the injected provider, so a whole batch
 * can be prepared in one call, and passes the branding given at construction to every updater.
 */
using System.Collections.Generic;
using System.Linq;
using lanleLor.Base.Interfaces;
using lanleLor.Ip.Devices;
using lanleLor.Ip.Devices.FirmwareUpdaters;
using lanleLor.Ip.Firmware.IPX;
using lanleLor.Ip.Interfaces;
using lanleLor.Ip.IPRS30;

namespace lanleLor.Ip.Firmware
{
    public class BatchFirmwareUpdater : IBatchFirmwareUpdater
    {
        private readonly IFirmwareUpdaterProvider _firmwareUpdaterProvider;
        private readonly IBranding _branding;

        public BatchFirmwareUpdater(IFirmwareUpdaterProvider firmwareUpdaterProvider, IBranding branding)
        {
            _firmwareUpdaterProvider = firmwareUpdaterProvider; 
            _branding = branding;
        }

        public IEnumerable<BatchFirmwareUpdateItem> PrepareUpdate(IEnumerable<IUpdateableDevice> ipDevices, IDiscoveryService discoveryService)
        {
            // ToArray calls the provider once per device right now, so enumerating the result
            // again reuses the same updaters.
            return ipDevices.Select(ipDevice =>
            {
                // A fresh metadata object per device keeps update-step state separate between
                // devices in the batch.
                var updateStepsMetadata = new UpdateStepsMetadata();
                return new BatchFirmwareUpdateItem(_firmwareUpdaterProvider.GetFirmwareUpdater(ipDevice, discoveryService, _branding, updateStepsMetadata), ipDevice);
            }).ToArray();
        }
    }
}
