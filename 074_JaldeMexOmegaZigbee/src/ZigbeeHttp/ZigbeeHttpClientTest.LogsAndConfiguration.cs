/*
 * The remaining IZigbeeHttpClient calls of the offline client: no logs and no objects, and a
 * configuration kept in memory, so what SetConfigurationAsync stores GetConfigurationAsync reads
 * back.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp
{
    public partial class ZigbeeHttpClientTest
    {
        private ZigbeeConfigurationData configuration;

        public Task<GetLogsData> GetLogsAsync(CancellationToken token)
        {
            return Task.FromResult(new GetLogsData { Current = string.Empty });
        }

        public Task<List<GetObjectsData>> GetObjectsAsync(CancellationToken token)
        {
            return Task.FromResult(new List<GetObjectsData>());
        }

        public Task<ZigbeeConfigurationData> GetConfigurationAsync(CancellationToken token)
        {
            return Task.FromResult(configuration);
        }

        public Task SetConfigurationAsync(ZigbeeConfigurationData configuration, CancellationToken token)
        {
            this.configuration = configuration;
            return Task.CompletedTask;
        }
    }
}
