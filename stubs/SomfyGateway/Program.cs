/*
 * Stand-in for a Somfy TaHoma box (a device, not in the code base): its local HTTPS API under
 * /enduser-mobile-web/1/enduserAPI/ as the RenriLia.Somfy driver uses it, on 127.0.0.1 with the
 * self-signed certificate gateway.pfx. It holds one roller shutter (open, close, stop, setClosure;
 * core:ClosureState, core:OpenClosedState), one temperature sensor (core:TemperatureState) and one light
 * (on, off; core:OnOffState).
 *   GET  setup/devices          the devices
 *   POST events/register        a new event listener {"id"}
 *   POST events/{id}/fetch      the events since the last fetch (400 for an unknown listener)
 *   POST exec/apply             runs the commands, queues DeviceStateChangedEvent, answers {"execId"}
 * Every request must carry "Authorization: Bearer <token>". Each command is printed as it arrives.
 * Usage: SomfyGateway.exe <port> <token>
 */
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SomfyGateway
{
    public static class Program
    {
        private const string ApiPrefix = "/enduser-mobile-web/1/enduserAPI/";
        private const string ShutterUrl = "io://1234-5678-9012/1000001";
        private const string SensorUrl = "io://1234-5678-9012/2000002";
        private const string LightUrl = "io://1234-5678-9012/3000003";

        private static readonly object Lock = new object();
        private static readonly Dictionary<string, List<JsonObject>> Listeners = new Dictionary<string, List<JsonObject>>();
        private static int sClosure = 100;
        private static bool sLightOn;
        private static string sToken;

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: SomfyGateway.exe <port> <token>");
                return 1;
            }
            sToken = args[1];
            var certificate = CreateCertificate();
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine($"Somfy gateway stand-in on https://127.0.0.1:{args[0]}{ApiPrefix}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client, certificate));
            }
        }

        /// <summary>The self-signed certificate shipped beside the program (gateway.pfx, password "gateway", CN=gateway.local).</summary>
        private static X509Certificate2 CreateCertificate() =>
            new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gateway.pfx"), "gateway");

        private static void Serve(TcpClient client, X509Certificate2 certificate)
        {
            try
            {
                using (client)
                using (var stream = new SslStream(client.GetStream()))
                {
                    stream.AuthenticateAsServer(certificate);
                    while (true)
                    {
                        var requestLine = ReadLine(stream);
                        if (string.IsNullOrEmpty(requestLine)) return;
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        for (var line = ReadLine(stream); !string.IsNullOrEmpty(line); line = ReadLine(stream))
                        {
                            var colon = line.IndexOf(':');
                            if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                        }
                        var body = new byte[headers.TryGetValue("Content-Length", out var length) ? int.Parse(length) : 0];
                        for (var read = 0; read < body.Length;) read += stream.Read(body, read, body.Length - read);

                        var parts = requestLine.Split(' ');
                        var (status, answer) = Handle(parts[0], parts[1], headers, Encoding.UTF8.GetString(body));
                        var bytes = Encoding.UTF8.GetBytes(answer);
                        var head = $"HTTP/1.1 {status} {(status == 200 ? "OK" : "Error")}\r\nContent-Type: application/json\r\nContent-Length: {bytes.Length}\r\n\r\n";
                        stream.Write(Encoding.ASCII.GetBytes(head), 0, head.Length);
                        stream.Write(bytes, 0, bytes.Length);
                        stream.Flush();
                    }
                }
            }
            catch (Exception exception) when (exception is IOException || exception is SocketException || exception is ObjectDisposedException)
            {
                // the driver closed the connection
            }
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
                if (b != '\r') line.Append((char)b);
            return b < 0 && line.Length == 0 ? null : line.ToString();
        }

        private static (int, string) Handle(string method, string path, Dictionary<string, string> headers, string body)
        {
            if (!headers.TryGetValue("Authorization", out var authorization) || authorization != "Bearer " + sToken)
                return (401, "{\"error\":\"Not authenticated\"}");
            if (!path.StartsWith(ApiPrefix)) return (404, "{\"error\":\"Unknown path\"}");
            var resource = path.Substring(ApiPrefix.Length).TrimEnd('/');
            lock (Lock)
            {
                if (method == "GET" && resource == "setup/devices") return (200, Devices().ToJsonString());
                if (method == "POST" && resource == "events/register")
                {
                    var id = Guid.NewGuid().ToString();
                    Listeners[id] = new List<JsonObject>();
                    return (200, new JsonObject { ["id"] = id }.ToJsonString());
                }
                if (method == "POST" && resource.StartsWith("events/") && resource.EndsWith("/fetch"))
                {
                    var id = resource.Split('/')[1];
                    if (!Listeners.TryGetValue(id, out var events)) return (400, "{\"error\":\"No registered event listener\"}");
                    var answer = new JsonArray(events.Select(e => (JsonNode)e).ToArray()).ToJsonString();
                    events.Clear();
                    return (200, answer);
                }
                if (method == "POST" && resource == "exec/apply") return (200, Execute(JsonNode.Parse(body)));
            }
            return (404, "{\"error\":\"Unknown resource\"}");
        }

        private static string Execute(JsonNode apply)
        {
            foreach (var action in apply["actions"].AsArray())
            {
                var deviceUrl = (string)action["deviceURL"];
                foreach (var command in action["commands"].AsArray())
                {
                    var name = (string)command["name"];
                    var parameters = command["parameters"]?.AsArray().Select(p => p.ToJsonString()).ToList() ?? new List<string>();
                    Console.WriteLine($"Command {name}({string.Join(", ", parameters)}) for {deviceUrl} ({(string)apply["label"]})");
                    if (deviceUrl == LightUrl && (name == "on" || name == "off"))
                    {
                        sLightOn = name == "on";
                        Changed(LightUrl, LightStates());
                        Console.WriteLine($"Light is now {name}");
                        continue;
                    }
                    if (deviceUrl != ShutterUrl) continue;
                    if (name == "open") sClosure = 0;
                    else if (name == "close") sClosure = 100;
                    else if (name == "setClosure" && parameters.Count > 0) sClosure = Math.Max(0, Math.Min(100, int.Parse(parameters[0])));
                    else continue;
                    Changed(ShutterUrl, ShutterStates());
                    Console.WriteLine($"Shutter closure is now {sClosure}");
                }
            }
            return new JsonObject { ["execId"] = Guid.NewGuid().ToString() }.ToJsonString();
        }

        private static void Changed(string deviceUrl, JsonArray states)
        {
            var changed = new JsonObject { ["name"] = "DeviceStateChangedEvent", ["deviceURL"] = deviceUrl, ["deviceStates"] = states };
            foreach (var events in Listeners.Values) events.Add((JsonObject)changed.DeepClone());
        }

        private static JsonArray LightStates() => new JsonArray(new JsonObject { ["name"] = "core:OnOffState", ["type"] = 3, ["value"] = sLightOn ? "on" : "off" });

        private static JsonArray ShutterStates() => new JsonArray(
            new JsonObject { ["name"] = "core:ClosureState", ["type"] = 1, ["value"] = sClosure },
            new JsonObject { ["name"] = "core:OpenClosedState", ["type"] = 3, ["value"] = sClosure < 100 ? "open" : "closed" });

        private static JsonArray Commands(params string[] names) =>
            new JsonArray(names.Select(n => (JsonNode)new JsonObject { ["commandName"] = n, ["nparams"] = n.StartsWith("set") ? 1 : 0 }).ToArray());

        private static JsonArray Devices() => new JsonArray(
            new JsonObject
            {
                ["deviceURL"] = ShutterUrl,
                ["label"] = "Living Room Blind",
                ["available"] = true,
                ["enabled"] = true,
                ["controllableName"] = "io:RollerShutterGenericIOComponent",
                ["definition"] = new JsonObject { ["uiClass"] = "RollerShutter", ["commands"] = Commands("open", "close", "stop", "setClosure") },
                ["states"] = ShutterStates(),
            },
            new JsonObject
            {
                ["deviceURL"] = SensorUrl,
                ["label"] = "Living Room Sensor",
                ["available"] = true,
                ["enabled"] = true,
                ["controllableName"] = "io:TemperatureIOSystemSensor",
                ["definition"] = new JsonObject { ["uiClass"] = "TemperatureSensor", ["commands"] = Commands("refreshTemperature") },
                ["states"] = new JsonArray(new JsonObject { ["name"] = "core:TemperatureState", ["type"] = 2, ["value"] = 21.5 }),
            },
            new JsonObject
            {
                ["deviceURL"] = LightUrl,
                ["label"] = "Living Room Light",
                ["available"] = true,
                ["enabled"] = true,
                ["controllableName"] = "io:OnOffIOComponent",
                ["definition"] = new JsonObject { ["uiClass"] = "Light", ["commands"] = Commands("on", "off") },
                ["states"] = LightStates(),
            });
    }
}
