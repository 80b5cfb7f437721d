using System.Net;
using System.Net.Sockets;
using System.Reflection;
using BOSServerServiceWin;
using Xunit;

namespace AutomationServer.Tests
{
    /// <summary>
    /// The service starts the server with a configuration holding a Somfy node that points at the gateway
    /// stand-in; a client command reaches the gateway and its state change comes back as node values.
    /// </summary>
    [Collection("BOSUrls")] // one server in the process at a time (Instance.BOSServerInstance)
    public class ServiceTests
    {
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string Ask(int port, string command)
        {
            using (var client = new TcpClient("127.0.0.1", port))
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream))
            using (var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\n" })
            {
                writer.WriteLine(command);
                var lines = new List<string>();
                for (var line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine()) lines.Add(line);
                return string.Join("\n", lines);
            }
        }

        internal static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 300 && !condition(); i++) Thread.Sleep(100);
            Assert.True(condition());
        }

        [Fact]
        public void ServiceRunsSomfyDriverAgainstGatewayAndStops()
        {
            var gatewayPort = FreePort();
            var clientPort = FreePort();
            var gateway = new Thread(() => SomfyGateway.Program.Main(new[] { gatewayPort.ToString(), "test-token" })) { IsBackground = true };
            gateway.Start();
            WaitFor(() => // the driver reads the gateway's devices once, at its start
            {
                try { new TcpClient("127.0.0.1", gatewayPort).Dispose(); return true; }
                catch (SocketException) { return false; }
            });

            var folder = Path.Combine(Path.GetTempPath(), "bos-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var configuration = Path.Combine(folder, "BOSServer.json");
            File.WriteAllText(configuration, "{ \"StateFile\": \"tree.json\", \"ClientPort\": " + clientPort + ", \"Tree\": { \"Name\": \"Somfy\", " +
                "\"Type\": \"RenriLia.Somfy.Somfy, RenriLia.Somfy\", \"Settings\": { \"IP\": \"127.0.0.1\", \"Port\": " + gatewayPort +
                ", \"EventsFetchPeriodInSeconds\": 1, \"BearerToken\": \"test-token\" } } }");
            Environment.SetEnvironmentVariable("BOS_SERVER_CONFIG", configuration);
            var service = new BOSService();
            var onStart = typeof(BOSService).GetMethod("OnStart", BindingFlags.Instance | BindingFlags.NonPublic);
            var onStop = typeof(BOSService).GetMethod("OnStop", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                onStart.Invoke(service, new object[] { new string[0] });
                WaitFor(() => Ask(clientPort, "get \"Living Room Blind\\Closure\" Closure") == "100");
                Assert.Equal("ok", Ask(clientPort, "call \"Living Room Blind\\OpenClose\" Open"));
                WaitFor(() => Ask(clientPort, "get \"Living Room Blind\\Closure\" Closure") == "0");
                Assert.Equal("True", Ask(clientPort, "get \"Living Room Blind\\OpenClose\" OpenValue"));
                Assert.StartsWith("error", Ask(clientPort, "set \"Living Room Blind\\OpenClose\" OpenValue false"));
            }
            finally
            {
                onStop.Invoke(service, null);
                Environment.SetEnvironmentVariable("BOS_SERVER_CONFIG", null);
            }
            Assert.Contains("io://1234-5678-9012/1000001", File.ReadAllText(Path.Combine(folder, "tree.json")));
        }
    }
}
