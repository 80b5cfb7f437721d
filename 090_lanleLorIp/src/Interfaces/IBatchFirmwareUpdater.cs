using System.Collections.Generic;
using lanleLor.Ip.Firmware.IPX;
using lanleLor.Ip.IPRS30;

namespace lanleLor.Ip.Interfaces
{
    /// <summary>Prepares one firmware update item (with its own updater) per device.</summary>
    public interface IBatchFirmwareUpdater
    {
        IEnumerable<BatchFirmwareUpdateItem> PrepareUpdate(IEnumerable<IUpdateableDevice> ipDevices, IDiscoveryService discoveryService);
    }
}
