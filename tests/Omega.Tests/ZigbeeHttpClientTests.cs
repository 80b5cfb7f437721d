using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Omega.Zigbee.ConnectionInfo;
using JaldeMex.Omega.Zigbee.Net;
using JaldeMex.Omega.Zigbee.ZigbeeHttp;
using Xunit;

namespace Omega.Tests
{
    /// <summary>
    /// The gateway is a listener on 127.0.0.1 that answers each form post with the given reply.
    /// </summary>
    public sealed class FakeGateway : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Func<Dictionary<string, string>, string> reply;

        public FakeGateway(Func<Dictionary<string, string>, string> reply)
        {
            this.reply = reply;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            listener.Start();
            Task.Run(Serve);
        }

        public int Port { get; }
        public List<string> Requests { get; } = new List<string>();

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); } catch { return; }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                var form = new Dictionary<string, string>();
                foreach (string pair in body.Split('&'))
                {
                    string[] kv = pair.Split('=');
                    form[WebUtility.UrlDecode(kv[0])] = WebUtility.UrlDecode(kv[1]);
                }
                lock (Requests) Requests.Add($"{context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {context.Request.Headers["Authorization"]} {form["action"]}");
                string text = reply(form);
                // A null reply answers with status 500 and no body.
                if (text == null) context.Response.StatusCode = 500;
                byte[] bytes = Encoding.UTF8.GetBytes(text ?? "");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }

    public class ZigbeeHttpClientTests
    {
        private static ZigbeeHttpClient Client(FakeGateway gateway) => new ZigbeeHttpClient(
            new ZigbeeConnectionInfo { Secure = false, Host = $"127.0.0.1:{gateway.Port}", UserName = "a", UserPassword = "b" },
            new ZigbeeCertificateValidation());

        [Fact]
        public async Task GetDevices_PostsTheActionAndReadsTheDevices()
        {
            using (var gateway = new FakeGateway(form =>
                "{\"data\":{\"devices\":[{\"ieeeaddr\":\"84ba20fffec7dd6d\",\"nwkaddr\":6793,\"name\":\"Motion\",\"model\":\"CCT591011_AS\",\"location\":\"Hall\"}],\"time\":1669896120},\"success\":true}"))
            {
                var data = await Client(gateway).GetDevicesAsync(CancellationToken.None);

                var device = Assert.Single(data.Devices);
                Assert.Equal("84ba20fffec7dd6d", device.IeeeAddress);
                Assert.Equal(6793, device.NetworkAddress);
                Assert.Equal("Motion", device.Name);
                Assert.Equal("POST /apps/data/zigbee/handler.lp Basic YTpi common-list", Assert.Single(gateway.Requests));
            }
        }

        [Fact]
        public async Task Configuration_IsSentAsTextAndReadBackTyped()
        {
            string saved = null;
            using (var gateway = new FakeGateway(form =>
            {
                if (form["action"] == "config-save") { saved = form["config"]; return "{\"success\":true}"; }
                return "{\"data\":{\"config\":" + saved + "},\"success\":true}";
            }))
            {
                var client = Client(gateway);
                await client.SetConfigurationAsync(new ZigbeeConfigurationData { Channel = 15, PanId = "ABCD", DebugLogging = false, NetworkCloseTimeoutMinutes = 4 }, CancellationToken.None);
                var read = await client.GetConfigurationAsync(CancellationToken.None);

                Assert.Equal(15, read.Channel);
                Assert.Equal("ABCD", read.PanId);
                Assert.Equal(4, read.NetworkCloseTimeoutMinutes);
                Assert.False(read.DebugLogging);
            }
        }

        [Fact]
        public async Task UnsuccessfulReply_Throws()
        {
            using (var gateway = new FakeGateway(form => "{\"data\":null,\"success\":false}"))
            {
                var ex = await Assert.ThrowsAsync<HttpRequestException>(() => Client(gateway).GetLogsAsync(CancellationToken.None));
                Assert.Contains("invalid response", ex.Message);
            }
        }

        [Fact]
        public async Task ConfigurationRefusedWithAnErrorStatus_Throws()
        {
            using (var gateway = new FakeGateway(form => null))
            {
                var ex = await Assert.ThrowsAsync<HttpRequestException>(() => Client(gateway).SetConfigurationAsync(new ZigbeeConfigurationData { Channel = 15, PanId = "ABCD" }, CancellationToken.None));
                Assert.Contains("InternalServerError", ex.Message);
            }
        }
    }
}
