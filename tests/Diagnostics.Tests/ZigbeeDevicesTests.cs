using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Omega.Infrastructure;
using JaldeMex.Omega.Zigbee.ConnectionInfo;
using JaldeMex.Omega.Zigbee.Devices.Models;
using JaldeMex.Omega.Zigbee.Net;
using JaldeMex.Omega.Zigbee.UI.Devices.Views;
using JaldeMex.Omega.Zigbee.UI.Devices.Views.Sensors;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using JaldeMex.Omega.Zigbee.ZigbeeHttp.Models;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;
using Xunit;

namespace Diagnostics.Tests
{
    /// <summary>
    /// The Zigbee device list of the diagnostics tab: the gateway's records read over HTTP from a
    /// listener on 127.0.0.1 become device view models, which follow later records and messages, and
    /// a device's parameters are read over the live connection. (The list's own view model keeps a
    /// WPF collection view and does not load under Mono.)
    /// </summary>
    public class ZigbeeDevicesTests
    {
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private static IZigbeeConnectionInfo Gateway(int port) =>
            new ZigbeeConnectionInfo { Secure = false, Host = $"127.0.0.1:{port}", UserName = "a", UserPassword = "b" };

        /// <summary>
        /// Answers each form post with the next of the given device lists.
        /// </summary>
        private static HttpListener ServeDeviceLists(int port, params string[] lists)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Task.Run(async () =>
            {
                foreach (string devices in lists)
                {
                    var context = await listener.GetContextAsync();
                    byte[] body = Encoding.UTF8.GetBytes("{\"data\":{\"devices\":[" + devices + "],\"time\":1669896120},\"success\":true}");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            return listener;
        }

        [Fact]
        public async Task DeviceList_ShowsTheGatewaysRecordsAndFollowsThem()
        {
            int port = FreePort();
            string thermostat = "{\"ieeeaddr\":\"0x000d6f000c1b2f3a\",\"nwkaddr\":1,\"name\":\"Radiator\",\"model\":\"iTRV\",\"location\":\"Hall\",\"linkquality\":120,\"leave\":0}";
            string socket = "{\"ieeeaddr\":\"0x2\",\"nwkaddr\":2,\"name\":\"Socket\",\"model\":\"SOCKET/OUTLET/1\",\"leave\":1,\"attributes\":\"{\\\"onoff\\\":true,\\\"switchaction\\\":1,\\\"switchaction_22\\\":4}\"}";
            string joining = "{\"ieeeaddr\":\"0x3\",\"nwkaddr\":3}";
            using (var listener = ServeDeviceLists(port, thermostat + "," + socket + "," + joining, thermostat.Replace("Radiator", "Radiator 2")))
            {
                var client = new ZigbeeHttpClient(Gateway(port), new ZigbeeCertificateValidation());
                var records = (await client.GetDevicesAsync(CancellationToken.None)).Devices;

                var radiator = new RadiatorThermostatViewModel(records[0]);
                var plug = new SocketOutletViewModel(records[1]);
                var announced = new AnnouncedDeviceViewModel(records[2]);

                Assert.Equal("Radiator", radiator.Name);
                Assert.Equal("Hall", radiator.Location);
                Assert.Equal(120, radiator.LinkQuality);
                Assert.Equal(CommonDeviceViewModel.StateConfigured, radiator.State);
                Assert.True(radiator.HasParameters);
                Assert.True(plug.Leaving);
                Assert.False(plug.HasParameters);
                Assert.True(plug.Attributes.OnOff);
                Assert.Equal(SwitchActions.Dimmer, plug.Attributes.SwitchAction[1]);
                Assert.Equal(SwitchActions.Scene, plug.Attributes.SwitchAction[22]);
                Assert.Equal(CommonDeviceViewModel.StateUnconfigured, announced.State);

                // A later record renames the device; a message updates its readings; the view model
                // that replaces a placeholder takes what the placeholder learnt.
                radiator.Update((await client.GetDevicesAsync(CancellationToken.None)).Devices.Single());
                Assert.Equal("Radiator 2", radiator.Name);
                radiator.Attributes.UpdateFromMesssage(new XMessage { Attributes = new XMessageAttributes { Temperature = "21.5" } });
                Assert.Equal("21.5", radiator.Attributes.Temperature);
                announced.LinkQuality = 77;
                var replacement = new WindowDoorSensorViewModel(records[2]);
                replacement.Update(announced);
                Assert.Equal(77, replacement.LinkQuality);
            }
        }

        [Fact]
        public async Task DeviceParameters_AreReadOverTheLiveConnection()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task gateway = AnswerOneRequestAsync(listener,
                "RX{\"cmd\":\"zcl\",\"data\":{\"addr\":\"0x1\",\"result\":{\"MinHeatSetpointLimit\":500,\"MaxHeatSetpointLimit\":3000}}}");

            var client = new ZigbeeWebSocketsClient(Gateway(port), new ZigbeeCertificateValidation());
            DIHelper.AddSingleton<IZigbeeWebSocketsClient>(client);
            await client.ConnectAsync(CancellationToken.None);

            var radiator = new RadiatorThermostatViewModel(new GetDevicesDevice { IeeeAddress = "0x1", Model = "iTRV" });
            var parameters = await radiator.GetParams();

            Assert.Equal(new[] { "MinHeatSetpointLimit=5 °C", "MaxHeatSetpointLimit=30 °C" }, parameters.Select(p => p.Name + "=" + p.Value));
            await gateway;
            listener.Stop();
        }

        /// <summary>
        /// The gateway's live socket: accepts the upgrade, confirms the sign-in, waits for one
        /// request frame and answers it.
        /// </summary>
        private static async Task AnswerOneRequestAsync(TcpListener listener, string reply)
        {
            using (TcpClient client = await listener.AcceptTcpClientAsync())
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string key = null, line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    if (line.StartsWith("Sec-WebSocket-Key:", StringComparison.OrdinalIgnoreCase)) key = line.Substring(18).Trim();
                }
                string accept = Convert.ToBase64String(SHA1.Create().ComputeHash(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\n" +
                    $"Sec-WebSocket-Accept: {accept}\r\nSec-WebSocket-Protocol: ws\r\n\r\n");
                await stream.WriteAsync(response, 0, response.Length);
                await SendAsync(stream, "true");
                await stream.ReadAsync(new byte[4096], 0, 4096);
                await SendAsync(stream, reply);
                await Task.Delay(500);
            }
        }

        private static async Task SendAsync(NetworkStream stream, string frame)
        {
            byte[] payload = Encoding.UTF8.GetBytes(frame);
            byte[] header = payload.Length < 126 ? new byte[] { 0x81, (byte)payload.Length } : new byte[] { 0x81, 126, (byte)(payload.Length >> 8), (byte)payload.Length };
            await stream.WriteAsync(header, 0, header.Length);
            await stream.WriteAsync(payload, 0, payload.Length);
        }
    }
}
