/*
 * Satisfies IZigbeeHttpClient with methods that ignore every argument and finish after an empty
 * thread-pool task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Zigbee.ZigbeeHttp
{
    public partial class ZigbeeHttpClientTest : IZigbeeHttpClient
    {
        public async Task DeviceUpdateAsync(string address, string name, string location, string mapping, CancellationToken token)
        {
            await Task.Run(() => { return; });
        }

        public async Task<int> GetAddressAsync(CancellationToken token)
        {
            // The token is never passed to Task.Run, so a cancelled token still lets the call
            // complete normally.
            return await Task.Run(() => { return 0x0000; });
        }
    }
}
