using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.References;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ObdaLio;
using ObdaLio.Common;
using ObdaLio.Common.Discovery;
using ObdaLio.Converter;
using Xunit;

namespace AutomationServer.Tests
{
    /// <summary>A room with the values the Alexa interfaces of the tests point at.</summary>
    [Serializable]
    public class TestRoom : NodeBase
    {
        public TestRoom() { }
        public TestRoom(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        [NodeValue] public int Brightness { get; set; }
        [NodeValue] public double Setpoint { get; set; } = 20;
        [NodeValue] public string ThermostatMode { get; set; } = "HEAT";
        [NodeValue] public int Volume { get; set; } = 50;
        [NodeValue] public bool Muted { get; set; }
        [NodeValue] public int Bass { get; set; }
        [NodeValue] public int Channel { get; set; } = 5;
    }

    /// <summary>
    /// The Alexa bridge (041): discovery and a power directive through the server stand-in's cloud link, with the
    /// change report posted to the web site setting; then the directive mapping and its errors on a tree built here.
    /// </summary>
    [Collection("BOSUrls")] // the server sets the one web site address of the process: classes that post to it run one after the other
    public class AlexaTests
    {
        /// <summary>A web site on 127.0.0.1 that answers "true" and keeps each post as "path body".</summary>
        internal static HttpListener Website(int port, ConcurrentQueue<string> posts)
        {
            var website = new HttpListener();
            website.Prefixes.Add($"http://127.0.0.1:{port}/");
            website.Start();
            Task.Run(() =>
            {
                while (website.IsListening)
                {
                    var context = website.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream)) posts.Enqueue(context.Request.Url.AbsolutePath + " " + reader.ReadToEnd());
                    var bytes = Encoding.UTF8.GetBytes("true");
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            return website;
        }

        private static string Directive(string nameSpace, string name, string endpointId, string payload = "{}", string group = null) =>
            "{\"directive\":{\"header\":{\"namespace\":\"" + nameSpace + "\",\"name\":\"" + name + "\",\"payloadVersion\":\"3\",\"messageId\":\"m1\"," +
            "\"correlationToken\":\"c1\"" + (group == null ? "" : ",\"ApplianceGroup\":\"" + group + "\"") + "},\"endpoint\":{\"endpointId\":\"" + endpointId +
            "\"},\"payload\":" + payload + "}}";

        [Fact]
        public void DiscoveryListsTheEndpointsAndAPowerDirectiveSwitchesTheLight()
        {
            var cloudPort = ServiceTests.FreePort();
            var websitePort = ServiceTests.FreePort();
            var posts = new ConcurrentQueue<string>();
            var website = Website(websitePort, posts);
            var folder = Path.Combine(Path.GetTempPath(), "bos-alexa-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var configuration = Path.Combine(folder, "BOSServer.json");
            File.WriteAllText(configuration, ("{ 'CloudPort': " + cloudPort + ", 'WebsiteUrl': 'http://127.0.0.1:" + websitePort + "/', 'Tree': {" +
                " 'Name': 'Building', 'Type': 'DorroFen.Building, DorroFen', 'Nodes': [" +
                " { 'Name': 'Users', 'Type': 'DorroFen.Users, DorroFen', 'Nodes': [ { 'Name': 'Owner', 'Type': 'DorroFen.User, DorroFen'," +
                "   'Settings': { 'EmailAddress': 'user@example.com', 'AccessAlexa': { 'ObjectName': 'Alexa\\\\Home' } } } ] }," +
                " { 'Name': 'Lamp', 'Type': 'AutomationServer.Tests.TestLight, AutomationServer.Tests' }," +
                " { 'Name': 'Alexa', 'Type': 'ObdaLio.Alexa, ObdaLio', 'Nodes': [ { 'Name': 'Home', 'Type': 'ObdaLio.Endpoints, ObdaLio', 'Nodes': [" +
                "   { 'Name': 'Kitchen Light', 'Id': 'lamp', 'Type': 'ObdaLio.Endpoint, ObdaLio', 'Settings': { 'DisplayCategory': 'LIGHT'," +
                "     'PowerController': { 'ProactivelyReported': true, 'PowerReference': { 'ObjectName': 'Lamp', 'PropertyName': 'On' } } } } ] } ] } ] } }").Replace('\'', '"'));
            var server = new BOSServer.BOSServerMain(configuration);
            server.Start();
            try
            {
                using (var client = new HttpClient())
                {
                    JObject Post(string request) => JObject.Parse(client.PostAsync($"http://127.0.0.1:{cloudPort}/Alexa/AlexaRequest",
                        new StringContent(request, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);

                    var discovery = Post(Directive("Alexa.Discovery", "Discover", null, group: "Home"));
                    Assert.Equal("Discover.Response", (string)discovery["event"]["header"]["name"]);
                    var endpoint = (JObject)((JArray)discovery["event"]["payload"]["endpoints"]).Single();
                    Assert.Equal(("lamp", "Kitchen Light", "LIGHT"), ((string)endpoint["endpointId"], (string)endpoint["friendlyName"], (string)endpoint["displayCategories"][0]));
                    Assert.Null((string)endpoint["cookie"]["AccessId"]);
                    Assert.Equal(new[] { "Alexa.PowerController", "Alexa" }, endpoint["capabilities"].Select(c => (string)c["interface"]));

                    var turnOn = Post(Directive("Alexa.PowerController", "TurnOn", "lamp"));
                    Assert.Equal(("Response", "c1"), ((string)turnOn["event"]["header"]["name"], (string)turnOn["event"]["header"]["correlationToken"]));
                    Assert.Equal("ON", (string)turnOn["context"]["properties"][0]["value"]);
                    Assert.True((bool)server.MainNode.GetNode("Lamp").GetValue("On"));

                    var unknown = Post(Directive("Alexa.PowerController", "TurnOff", "no-such-endpoint"));
                    Assert.Equal(("ErrorResponse", "NO_SUCH_ENDPOINT"), ((string)unknown["event"]["header"]["name"], (string)unknown["event"]["payload"]["type"]));
                    Assert.True((bool)server.MainNode.GetNode("Lamp").GetValue("On"));
                }
                ServiceTests.WaitFor(() => posts.Any(p => p.StartsWith("/api/Alexa/Report ")));
                var report = JObject.Parse(posts.First(p => p.StartsWith("/api/Alexa/Report ")).Substring("/api/Alexa/Report ".Length));
                Assert.Equal(("user@example.com", (string)null), ((string)report["Email"], (string)report["AccessId"]));
                Assert.Equal("ChangeReport", (string)report["ChangeReport"]["event"]["header"]["name"]);
                Assert.Equal("ON", (string)report["ChangeReport"]["event"]["payload"]["change"]["properties"][0]["value"]);
            }
            finally
            {
                server.Stop();
                website.Close();
            }
        }

        private static Alexa Tree(out TestLight light, out TestRoom room, Action<Endpoint> configure)
        {
            var root = new NodeHost("Building", new TestBuilding(), null);
            light = new TestLight();
            root.AddSubnode("Lamp", light);
            room = new TestRoom();
            root.AddSubnode("Room", room);
            var alexa = new Alexa();
            var endpoint = new Endpoint();
            configure(endpoint);
            root.AddSubnode("Alexa", alexa).AddSubnode("Home", new Endpoints()).AddSubnode("Kitchen", endpoint).ID = "kitchen";
            root.Init();
            root.Start();
            return alexa;
        }

        private static AlexaResponse Send(Alexa alexa, string nameSpace, string name, string payload = "{}") =>
            (AlexaResponse)alexa.AlexaRequest(JsonConvert.DeserializeObject<AlexaRequest>(Directive(nameSpace, name, "kitchen", payload)));

        private static void Reference(ValueReference reference, string node, string value)
        {
            reference.ObjectName = node;
            reference.PropertyName = value;
        }

        [Fact]
        public void DirectivesOutsideTheEndpointsInterfacesAreRefused()
        {
            var alexa = Tree(out var light, out var room, e => Reference(e.PowerController.PowerReference, "Lamp", "On"));

            var unsupported = Send(alexa, "Alexa.BrightnessController", "SetBrightness", "{\"brightness\":40}");
            Assert.Equal(("ErrorResponse", "INVALID_DIRECTIVE", "Unsupported namespace."), (unsupported.Event.Header.Name, unsupported.Event.Payload.Type, unsupported.Event.Payload.Message));
            Assert.Null(unsupported.Context);
            var unknownName = Send(alexa, "Alexa.PowerController", "Toggle");
            Assert.Equal("INVALID_DIRECTIVE", unknownName.Event.Payload.Type);
            Assert.False(light.On);
            Assert.Null(alexa.AlexaRequest(JsonConvert.DeserializeObject<AlexaRequest>(Directive("Alexa.Discovery", "Discover", null, group: "Nowhere"))));

            light.On = true;
            var state = Send(alexa, "Alexa", "ReportState");
            Assert.Equal("StateReport", state.Event.Header.Name);
            Assert.Equal(("Alexa.PowerController", "powerState", "ON"), (state.Context.Properties[0].Namespace, state.Context.Properties[0].Name, state.Context.Properties[0].Value));
        }

        [Fact]
        public void InterfacesMapDirectivesToValuesAndPropertiesBack()
        {
            var alexa = Tree(out var light, out var room, e =>
            {
                Reference(e.BrightnessController.BrightnessReference, "Room", "Brightness");
                Reference(e.ColorController.ColorReference, "Lamp", "Color");
                Reference(e.ThermostatController.TargetSetpointReference, "Room", "Setpoint");
                Reference(e.ThermostatController.ThermostatModeReference, "Room", "ThermostatMode");
                Reference(e.AlexaSpeaker.VolumeReference, "Room", "Volume");
                Reference(e.AlexaSpeaker.MuteReference, "Room", "Muted");
            });

            room.Brightness = 95;
            Send(alexa, "Alexa.BrightnessController", "AdjustBrightness", "{\"brightnessDelta\":10}");
            Assert.Equal(100, room.Brightness);
            Assert.Equal("INVALID_DIRECTIVE", Send(alexa, "Alexa.BrightnessController", "SetBrightness").Event.Payload.Type);

            var color = Send(alexa, "Alexa.ColorController", "SetColor", "{\"color\":{\"hue\":30,\"saturation\":1,\"brightness\":1}}");
            Assert.Equal((255, 128, 0), (light.Color.R, light.Color.G, light.Color.B));
            var hsb = (AlexaColor)color.Context.Properties.Single().Value;
            Assert.Equal((30, 1, 1), (Math.Round(hsb.Hue), hsb.Saturation, hsb.Brightness));

            var thermostat = Send(alexa, "Alexa.ThermostatController", "AdjustTargetTemperature", "{\"targetSetpointDelta\":{\"value\":1.5,\"scale\":\"CELSIUS\"}}");
            Assert.Equal(21.5, room.Setpoint);
            var setpoint = (AlexaTemperatureValue)thermostat.Context.Properties.Single(p => p.Name == "targetSetpoint").Value;
            Assert.Equal((21.5, "CELSIUS"), (setpoint.Value, setpoint.Scale));
            Send(alexa, "Alexa.ThermostatController", "SetThermostatMode", "{\"thermostatMode\":{\"value\":\"ECO\"}}");
            Assert.Equal("ECO", room.ThermostatMode);

            Send(alexa, "Alexa.Speaker", "AdjustVolume", "{\"volume\":-80}");
            Send(alexa, "Alexa.Speaker", "SetMute", "{\"mute\":true}");
            Assert.Equal((0, true), (room.Volume, room.Muted));
        }

        [Fact]
        public void BandAdjustStopsAtTheLimitAndAChannelNumberThatIsNoIntegerIsAnswered()
        {
            var alexa = Tree(out var light, out var room, e =>
            {
                Reference(e.EqualizerController.BassReference, "Room", "Bass");
                Reference(e.ChannelController.ChannelNumberReference, "Room", "Channel");
            });

            room.Bass = 9;
            Send(alexa, "Alexa.EqualizerController", "AdjustBands", "{\"bands\":[{\"name\":\"BASS\",\"levelDelta\":3,\"levelDirection\":\"UP\"}]}");
            Assert.Equal(10, room.Bass);
            room.Bass = -9;
            Send(alexa, "Alexa.EqualizerController", "AdjustBands", "{\"bands\":[{\"name\":\"BASS\",\"levelDelta\":3,\"levelDirection\":\"DOWN\"}]}");
            Assert.Equal(-10, room.Bass);

            var channel = Send(alexa, "Alexa.ChannelController", "ChangeChannel", "{\"channel\":{\"number\":\"7.1\"}}");
            Assert.Equal(("Response", 5), (channel?.Event.Header.Name, room.Channel));
        }

        [Fact]
        public void DiscoveryListsTheMotionSensorsDetectionState()
        {
            var alexa = Tree(out _, out _, e => Reference(e.MotionSensor.MotionDetectedReference, "Lamp", "On"));
            var discovery = (DiscoverResponse)alexa.AlexaRequest(JsonConvert.DeserializeObject<AlexaRequest>(Directive("Alexa.Discovery", "Discover", null, group: "Home")));
            var sensor = discovery.Event.Payload.Endpoints.Single().Capabilities.Single(c => c.Interface == "Alexa.MotionSensor");
            Assert.Equal(new[] { "detectionState" }, sensor.Properties.Supported.Select(p => p.Name));
        }

        [Fact]
        public void ConverterDiscoveryListsVolumeAndMuteUnderOneSpeaker()
        {
            var device = new BOSDeviceDiscovery { HostId = "tv", Name = "TV", References = { BOSReference.Volume, BOSReference.Mute } };
            var endpoint = Converter.GetAlexaDiscoveryResponse(new List<BOSDeviceDiscovery> { device }).Event.Payload.Endpoints.Single();
            var speaker = endpoint.Capabilities.Single(c => c.Interface == "Alexa.Speaker");
            Assert.Equal(new[] { "volume", "muted" }, speaker.Properties.Supported.Select(p => p.Name));
        }

        [Fact]
        public void OlderEndpointSettingsBecomeInterfaces()
        {
            var endpoint = new Endpoint();
            SettingsStore.Apply(endpoint, new List<NodeSettingData> { new NodeSettingData { Name = "PowerReference", Value = new ValueReference("Lamp", "On") } });
            Assert.Equal(("Lamp", "On"), (endpoint.PowerController.PowerReference.ObjectName, endpoint.PowerController.PowerReference.PropertyName));
        }
    }
}
