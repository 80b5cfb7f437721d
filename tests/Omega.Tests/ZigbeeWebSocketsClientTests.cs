using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JaldeMex.Omega.Zigbee.ConnectionInfo;
using JaldeMex.Omega.Zigbee.Net;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Models;
using Xunit;

namespace Omega.Tests
{
    public class ZigbeeWebSocketsClientTests
    {
        /// <summary>
        /// The gateway's bus socket on 127.0.0.1: accepts the upgrade, confirms with "true" and
        /// then sends the given frames at once, so they may arrive while the sign-in still waits.
        /// </summary>
        private static async Task ServeAsync(TcpListener listener, params string[] frames)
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
                foreach (string frame in new[] { "true" }.Concat(frames))
                {
                    // A null frame waits for the client's request before the frames after it.
                    if (frame == null)
                    {
                        await stream.ReadAsync(new byte[1024], 0, 1024);
                        continue;
                    }
                    byte[] payload = Encoding.UTF8.GetBytes(frame);
                    byte[] header = payload.Length < 126 ? new byte[] { 0x81, (byte)payload.Length } : new byte[] { 0x81, 126, (byte)(payload.Length >> 8), (byte)payload.Length };
                    await stream.WriteAsync(header, 0, header.Length);
                    await stream.WriteAsync(payload, 0, payload.Length);
                }
                await Task.Delay(500);
            }
        }

        [Fact]
        public async Task AnnouncedDevice_IsReported()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task server = ServeAsync(listener, "RX{\"cmd\":\"announce\",\"data\":{\"nwkaddr\":6793,\"ieeeaddr\":\"84ba20fffec7dd6d\"}}");

            var announced = new TaskCompletionSource<DeviceEventArgs>();
            var client = new ZigbeeWebSocketsClient(
                new ZigbeeConnectionInfo { Secure = false, Host = $"127.0.0.1:{port}", UserName = "a", UserPassword = "b" },
                new ZigbeeCertificateValidation());
            client.DeviceAnnounced += (s, e) => announced.TrySetResult(e);

            await client.ConnectAsync(CancellationToken.None);
            Assert.True(client.IsConnected);
            var device = await announced.Task.TimeoutAfter(5000);
            Assert.Equal(6793, device.NetworkAddress);
            Assert.Equal("84ba20fffec7dd6d", device.IeeeAddress);
            await server;
            listener.Stop();
        }

        [Fact]
        public async Task ReceivedMessages_ArriveWhole()
        {
            // The name is longer than one read of the client, and a read ends inside an "ä"; the
            // firmware version has its high bit set.
            string name = new string('ä', 5000);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task server = ServeAsync(listener, "RX{\"from\":\"" + name + "\"}",
                "RX{\"from\":\"ota\",\"data\":{\"OtaClusterFrame\":{\"QueryNextImageRequest\":{\"FileVersion\":4294967295}}}}");

            var received = new System.Collections.Concurrent.BlockingCollection<XMessage>();
            var client = new ZigbeeWebSocketsClient(
                new ZigbeeConnectionInfo { Secure = false, Host = $"127.0.0.1:{port}", UserName = "a", UserPassword = "b" },
                new ZigbeeCertificateValidation());
            client.MessageReceived += (s, e) => { if (e.Message is XMessage x) received.Add(x); };

            await client.ConnectAsync(CancellationToken.None);
            var messages = new XMessage[2];
            Assert.True(received.TryTake(out messages[0], 5000) && received.TryTake(out messages[1], 5000));
            Assert.Contains(messages, m => m.From == name);
            Assert.Contains(messages, m => m.From == "ota" && m.Data.OtaClusterFrame.QueryNextImageRequest.FileVersion == uint.MaxValue);
            await server;
            listener.Stop();
        }

        [Fact]
        public async Task NetworkStateReply_IsPublishedOnce()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task server = ServeAsync(listener, null, "RX{\"cmd\":\"getpermitjoin\",\"data\":{\"addr\":0}}");

            int published = 0;
            var client = new ZigbeeWebSocketsClient(
                new ZigbeeConnectionInfo { Secure = false, Host = $"127.0.0.1:{port}", UserName = "a", UserPassword = "b" },
                new ZigbeeCertificateValidation());
            client.MessageReceived += (s, e) => { if (e.Message is CommandGetPermitJoinRoot) Interlocked.Increment(ref published); };

            await client.ConnectAsync(CancellationToken.None);
            Assert.Equal(ZigbeeNetworkStates.Open, await client.GetNetworkStateAsync(CancellationToken.None));
            await server;
            Assert.Equal(1, published);
            listener.Stop();
        }
    }

    internal static class TaskExtensions
    {
        public static async Task<T> TimeoutAfter<T>(this Task<T> task, int milliseconds)
        {
            if (await Task.WhenAny(task, Task.Delay(milliseconds)) != task) throw new TimeoutException();
            return await task;
        }
    }
}
