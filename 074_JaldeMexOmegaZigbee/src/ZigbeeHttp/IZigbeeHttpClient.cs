/*
 * Contract for the gateway's request-and-response calls. These read devices, logs, objects, the
 * address and the network configuration, and write device details and configuration. Every call
 * takes a CancellationToken so the caller can abandon it.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp
{
    public interface IZigbeeHttpClient
    {
        Task DeviceUpdateAsync(string address, string name, string location, string mapping,
            CancellationToken token);

        Task<GetDevicesData> GetDevicesAsync(CancellationToken token);

        Task<GetLogsData> GetLogsAsync(CancellationToken token);

        Task<List<GetObjectsData>> GetObjectsAsync(CancellationToken token);

        Task<int> GetAddressAsync(CancellationToken token);

        Task<ZigbeeConfigurationData> GetConfigurationAsync(CancellationToken token = default);

        Task SetConfigurationAsync(ZigbeeConfigurationData configuration, CancellationToken token);
    }
}
