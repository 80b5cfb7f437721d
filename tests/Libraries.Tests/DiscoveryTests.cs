using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dravevio.DiscoveryLibrary;
using Dravevio.DiscoveryLibrary.Cyteza;
using Dravevio.DiscoveryLibrary.Cyteza.Dibs;
using Dravevio.DiscoveryLibrary.Cyteza.Srps;
using Xunit;

namespace Libraries.Tests
{
    public class DiscoveryTests
    {
        private static CaterpillarDib Gateway() => new CaterpillarDib((ushort)CytezaManufacturerId.Caterpillar, IPAddress.Loopback,
            new byte[] { 0, 1, 2, 3, 4, 5 }, 0x1105, "1.0", "Lamp gateway", "http://127.0.0.1/", "A-1");

        private static int FreePort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        [Fact]
        public async Task Client_FindsTheServerOnLoopback_AfterTheServerSkippedAGarbledFrame()
        {
            var port = FreePort();
            using (var cts = new CancellationTokenSource())
            using (var server = new DiscoveryServer(new DiscoveryServer.DiscoveryServerSettings(IPAddress.Loopback, IPAddress.Loopback, (ushort)port)))
            {
                await server.Start(_ => Gateway(), IPAddress.Loopback, cts.Token);
                using (var sender = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                    await sender.SendAsync(new byte[] { 1, 2, 3 }, 3, new IPEndPoint(IPAddress.Loopback, port));

                var client = new DiscoveryClient(new DiscoveryClient.DiscoveryClientSettings(IPAddress.Loopback, port) { InterfaceAddress = IPAddress.Loopback });
                var found = await (await client.Search(TimeSpan.FromSeconds(2))).ToList();
                cts.Cancel();

                var device = Assert.Single(found);
                Assert.Equal("Lamp gateway", device.DeviceFriendlyName);
                Assert.Equal(IPAddress.Loopback, device.IPAddress);
            }
        }

        [Fact]
        public async Task Server_AnswersARequestForOldCaterpillarDataInTheOldPropertyForm()
        {
            var port = FreePort();
            using (var cts = new CancellationTokenSource())
            using (var server = new DiscoveryServer(new DiscoveryServer.DiscoveryServerSettings(IPAddress.Loopback, IPAddress.Loopback, (ushort)port)))
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                await server.Start(_ => Gateway(), IPAddress.Loopback, cts.Token);
                var local = (IPEndPoint)udp.Client.LocalEndPoint;
                var request = new CytezaNetIpFrame(new CytezaNetIpHeader(ServiceIdentifier.SEARCH_REQUEST),
                    new CytezaNetIpSearchRequestExtended(new HpaiDiscoveryEndpoint(HostProtocolCode.IPV4_UDP, local.Address, (ushort)local.Port),
                        new List<SrpBlock> { new RequestDibsSrp(DibTypeCode.OLD_CATERPILLAR_DATA) }));
                await udp.SendAsync(request.AsBytes, request.AsBytes.Length, new IPEndPoint(IPAddress.Loopback, port));

                var receive = udp.ReceiveAsync();
                Assert.Same(receive, await Task.WhenAny(receive, Task.Delay(5000)));
                cts.Cancel();

                var response = Assert.IsType<CytezaNetIpSearchResponseExtended>(new CytezaNetIpFrame((await receive).Buffer).Body);
                var oldDib = Assert.IsType<OldCaterpillarDataDib>(Assert.Single(response.Dibs));
                var webLink = Assert.Single(oldDib.Properties);
                Assert.Equal("WebLink", webLink.Id);
                Assert.Equal("http://127.0.0.1/", System.Text.Encoding.UTF8.GetString(webLink.Value));
            }
        }
    }
}

