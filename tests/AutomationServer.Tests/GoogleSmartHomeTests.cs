using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using BOSCommon.Drawing;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.ValueTypes;
using Newtonsoft.Json.Linq;
using SollaRex;
using SollaRex.Common;
using SollaRex.Common.Enums;
using Xunit;

namespace AutomationServer.Tests
{
    /// <summary>The main node of trees built without a server: answers the bridges' licence question.</summary>
    [Serializable]
    public class TestBuilding : NodeBase
    {
        public TestBuilding() { }
        public TestBuilding(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        [NodeFunction] public BOSCommon.Data.License2 GetLicense() => new BOSCommon.Data.License2();
    }

    /// <summary>A light with the values the Google device traits of the tests point at.</summary>
    [Serializable]
    public class TestLight : NodeBase
    {
        private bool mOn;

        public TestLight() { }
        public TestLight(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        [NodeValue] public bool On { get => mOn; set { mOn = value; OnPropertyChanged(); } }
        [NodeValue] public Color Color { get; set; } = Color.Empty;
        [NodeValue] public BOSEnum Mode { get; set; } = new BOSEnum(0, new List<EnumItem> { new EnumItem(0, "Off"), new EnumItem(1, "Heat"), new EnumItem(2, "Eco Mode") });
        [NodeFunction] public void AllOn() => On = true;
    }

    /// <summary>
    /// The Google smart-home bridge (024): SYNC, QUERY and EXECUTE through the server stand-in's cloud link, with
    /// the state report posted to the web site setting; then the rules the commands rest on, on a tree built here.
    /// </summary>
    [Collection("BOSUrls")] // the server sets the one web site address of the process: classes that post to it run one after the other
    public class GoogleSmartHomeTests
    {
        private static JObject Post(HttpClient client, int cloudPort, string request)
        {
            var answer = client.PostAsync($"http://127.0.0.1:{cloudPort}/Google Smart Home/ProcessRequest",
                new StringContent(request, Encoding.UTF8, "application/json")).Result;
            return JObject.Parse(answer.Content.ReadAsStringAsync().Result);
        }

        private static string Request(string intent, string payload) =>
            "{\"requestId\":\"r1\",\"inputs\":[{\"intent\":\"" + intent + "\"" + (payload == null ? "" : ",\"payload\":" + payload) +
            "}],\"GroupName\":\"Home\",\"Email\":\"User@example.com\"}";

        private static string Execute(string id, string command, string parameters) =>
            Request("action.devices.EXECUTE", "{\"commands\":[{\"devices\":[{\"id\":\"" + id + "\"}],\"execution\":[{\"command\":\"" + command +
                "\",\"params\":" + parameters + "}]}]}");

        [Fact]
        public void CloudRequestsListQueryAndSwitchTheConfiguredDevice()
        {
            var cloudPort = ServiceTests.FreePort();
            var websitePort = ServiceTests.FreePort();
            var posts = new ConcurrentQueue<string>();
            var website = AlexaTests.Website(websitePort, posts);

            var folder = Path.Combine(Path.GetTempPath(), "bos-google-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var configuration = Path.Combine(folder, "BOSServer.json");
            File.WriteAllText(configuration, ("{ 'CloudPort': " + cloudPort + ", 'WebsiteUrl': 'http://127.0.0.1:" + websitePort + "/', 'Tree': {" +
                " 'Name': 'Building', 'Type': 'DorroFen.Building, DorroFen', 'Nodes': [" +
                " { 'Name': 'Users', 'Type': 'DorroFen.Users, DorroFen', 'Nodes': [ { 'Name': 'Guest', 'Type': 'DorroFen.User, DorroFen' }," +
                "   { 'Name': 'Owner', 'Type': 'DorroFen.User, DorroFen'," +
                "   'Settings': { 'EmailAddress': 'user@example.com', 'AccessGoogleHome': { 'ObjectName': 'Google Smart Home\\\\Home' } } } ] }," +
                " { 'Name': 'Lamp', 'Type': 'AutomationServer.Tests.TestLight, AutomationServer.Tests' }," +
                " { 'Name': 'Google Smart Home', 'Type': 'SollaRex.GoogleSmartHome, SollaRex', 'Nodes': [ { 'Name': 'Home', 'Type': 'SollaRex.Devices, SollaRex', 'Nodes': [" +
                "   { 'Name': 'Kitchen Light', 'Id': 'lamp', 'Type': 'SollaRex.Device, SollaRex', 'Settings': { 'DeviceType3': 'Light'," +
                "     'OnOffTrait': { 'OnOffReference': { 'ObjectName': 'Lamp', 'PropertyName': 'On' } } } }," +
                "   { 'Name': 'Unused', 'Type': 'SollaRex.Device, SollaRex' } ] } ] } ] } }").Replace('\'', '"'));
            var server = new BOSServer.BOSServerMain(configuration);
            server.Start();
            try
            {
                using (var client = new HttpClient())
                {
                    var sync = Post(client, cloudPort, Request("action.devices.SYNC", null));
                    Assert.Equal("user@example.com", (string)sync["payload"]["agentUserId"]);
                    var device = (JObject)((JArray)sync["payload"]["devices"]).Single();
                    Assert.Equal("lamp", (string)device["id"]);
                    Assert.Equal("action.devices.types.LIGHT", (string)device["type"]);
                    Assert.Equal("action.devices.traits.OnOff", (string)device["traits"][0]);
                    Assert.Null((string)device["customData"]["accessId"]);
                    Assert.True((bool)server.MainNode.GetNode("Users\\Owner").GetValue("GoogleHomeAPIConnected"));

                    var query = Post(client, cloudPort, Request("action.devices.QUERY", "{\"devices\":[{\"id\":\"lamp\"}]}"));
                    Assert.False((bool)query["payload"]["devices"]["lamp"]["on"]);

                    var execute = Post(client, cloudPort, Execute("lamp", "action.devices.commands.OnOff", "{\"on\":true}"));
                    var result = execute["payload"]["commands"][0];
                    Assert.Equal("SUCCESS", (string)result["status"]);
                    Assert.True((bool)result["states"]["on"]);
                    Assert.True((bool)server.MainNode.GetNode("Lamp").GetValue("On"));

                    var unknown = Post(client, cloudPort, Execute("no-such-device", "action.devices.commands.OnOff", "{\"on\":false}"));
                    Assert.Equal("ERROR", (string)unknown["payload"]["commands"][0]["status"]);
                    Assert.True((bool)server.MainNode.GetNode("Lamp").GetValue("On"));
                }
                ServiceTests.WaitFor(() => posts.Any(p => p.StartsWith("/api/GoogleSmartHome/ReportState ") && p.Contains("\"lamp\":{\"on\":true")));
                Assert.Contains(posts, p => p.Contains("\"agentUserId\":\"user@example.com\""));
            }
            finally
            {
                server.Stop();
                website.Close();
            }
        }

        private static Device Tree(out TestLight light, Action<Device> configure)
        {
            var root = new NodeHost("Building", new TestBuilding(), null);
            light = new TestLight();
            root.AddSubnode("Lamp", light);
            var devices = root.AddSubnode("Google Smart Home", new GoogleSmartHome()).AddSubnode("Home", new Devices());
            var device = new Device();
            configure(device);
            devices.AddSubnode("Kitchen Light", device);
            root.Init();
            root.Start();
            return device;
        }

        private static List<RequestExecution> Command(string command, string parameters, Challenge challenge = null) =>
            new List<RequestExecution> { new RequestExecution { Command = command, Params = JObject.Parse(parameters), Challenge = challenge } };

        [Fact]
        public void TwoFactorTraitsAskForAndCheckTheChallenge()
        {
            var device = Tree(out var light, d =>
            {
                d.OnOffTrait.OnOffReference.ObjectName = "Lamp";
                d.OnOffTrait.OnOffReference.PropertyName = "On";
                d.OnOffTrait.TwoFactorAuth = TwoFactorAuthEnum.PinNeeded;
                d.OnOffTrait.PIN = "1234";
            });
            const string OnOff = "action.devices.commands.OnOff";

            var asked = device.Execute(Command(OnOff, "{\"on\":true}"));
            Assert.Equal(("ERROR", "challengeNeeded", "pinNeeded"), (asked.Status, asked.ErrorCode, asked.ChallengeNeeded.Type));
            var wrong = device.Execute(Command(OnOff, "{\"on\":true}", new Challenge { PIN = "0000" }));
            Assert.Equal(("challengeNeeded", "challengeFailedPinNeeded"), (wrong.ErrorCode, wrong.ChallengeNeeded.Type));
            var ackOnly = device.Execute(Command(OnOff, "{\"on\":true}", new Challenge { Ack = true }));
            Assert.Equal(("challengeNeeded", "pinNeeded"), (ackOnly.ErrorCode, ackOnly.ChallengeNeeded.Type));
            Assert.False(light.On);
            var right = device.Execute(Command(OnOff, "{\"on\":true}", new Challenge { PIN = "1234" }));
            Assert.Equal("SUCCESS", right.Status);
            Assert.True(light.On);

            device.OnOffTrait.PIN = null;
            Assert.Equal("challengeFailedNotSetup", device.Execute(Command(OnOff, "{\"on\":false}", new Challenge { PIN = "1234" })).ErrorCode);
            device.OnOffTrait.TwoFactorAuth = TwoFactorAuthEnum.AckNeeded;
            Assert.Equal("ackNeeded", device.Execute(Command(OnOff, "{\"on\":false}")).ChallengeNeeded.Type);
            Assert.Equal("userCancelled", device.Execute(Command(OnOff, "{\"on\":false}", new Challenge { Ack = false })).ErrorCode);
            Assert.True(light.On);
            Assert.Equal("SUCCESS", device.Execute(Command(OnOff, "{\"on\":false}", new Challenge { Ack = true })).Status);
            Assert.False(light.On);
        }

        [Fact]
        public void TraitsMapCommandsToValuesAndStatesBack()
        {
            var device = Tree(out var light, d =>
            {
                d.ColorSettingTrait.ColorRGBReference.ObjectName = "Lamp";
                d.ColorSettingTrait.ColorRGBReference.PropertyName = "Color";
                d.TemperatureSettingTrait.ThermostatModeReference.ObjectName = "Lamp";
                d.TemperatureSettingTrait.ThermostatModeReference.PropertyName = "Mode";
                d.ObjectDetectionTrait.ObjectDetectionReferemce.ObjectName = "Lamp";
                d.ObjectDetectionTrait.ObjectDetectionReferemce.PropertyName = "On";
            });

            var attributes = device.GetAttributes("Home");
            Assert.Equal(new[] { "action.devices.traits.ColorSetting", "action.devices.traits.TemperatureSetting", "action.devices.traits.ObjectDetection" }, attributes.Traits);
            Assert.Equal("rgb", (string)attributes.Attributes["colorModel"]);
            Assert.Equal(new[] { "off", "heat", "eco mode" }, attributes.Attributes["availableThermostatModes"].ToObject<string[]>());

            var color = device.Execute(Command("action.devices.commands.ColorAbsolute", "{\"color\":{\"spectrumRGB\":16744448}}"));
            Assert.Equal("SUCCESS", color.Status);
            Assert.Equal((255, 128, 0), (light.Color.R, light.Color.G, light.Color.B));
            Assert.Equal(16744448, (int)color.States["color"]["spectrumRGB"]);

            device.Execute(Command("action.devices.commands.ThermostatSetMode", "{\"thermostatMode\":\"eco\"}"));
            Assert.Equal(2, light.Mode.Mode);
            Assert.Equal("Eco Mode", (string)device.GetStates(false).State["thermostatMode"]);
        }

        [Fact]
        public void ChannelIsSelectedByItsListedNumberAndAnUnknownCodeIsAnError()
        {
            var device = Tree(out var light, d =>
            {
                d.ChannelTrait.ChannelsReference.ObjectName = "Lamp";
                d.ChannelTrait.ChannelsReference.PropertyName = "Mode";
            });

            Assert.Equal("ERROR", device.Execute(Command("action.devices.commands.selectChannel", "{\"channelCode\":\"Sport\"}")).Status);
            Assert.Equal("SUCCESS", device.Execute(Command("action.devices.commands.selectChannel", "{\"channelNumber\":\"1\"}")).Status);
            Assert.Equal(1, light.Mode.Mode);
        }

        [Fact]
        public void SceneActivatesWithoutTheOptionalDeactivateParameter()
        {
            var device = Tree(out var light, d =>
            {
                d.SceneTrait.SceneActivationReference.ObjectName = "Lamp";
                d.SceneTrait.SceneActivationReference.FunctionName = "AllOn";
            });

            Assert.Equal("SUCCESS", device.Execute(Command("action.devices.commands.ActivateScene", "{}")).Status);
            ServiceTests.WaitFor(() => light.On);
        }

        [Fact]
        public void DeviceGoesOfflineWhenItsValueIsMissing()
        {
            var device = Tree(out _, d =>
            {
                d.OnOffTrait.OnOffReference.ObjectName = "Removed Lamp";
                d.OnOffTrait.OnOffReference.PropertyName = "On";
            });

            var first = device.Execute(Command("action.devices.commands.OnOff", "{\"on\":true}"));
            Assert.Equal("OFFLINE", first.Status);
            Assert.False(device.DeviceOnline);
            Assert.Equal("deviceOffline", (string)device.GetStates(false).State["errorCode"]);
            Assert.False((bool)device.GetStates(true).State["online"]);
            var second = device.Execute(Command("action.devices.commands.OnOff", "{\"on\":true}"));
            Assert.Equal(("ERROR", "deviceOffline"), (second.Status, second.ErrorCode));
        }

        [Fact]
        public void DeviceTypesOfOlderVersionsAreConverted()
        {
            var oldest = new Device();
            SettingsStore.Apply(oldest, new List<NodeSettingData> { new NodeSettingData { Name = "DeviceType", Value = 7 } });
            Assert.Equal(DeviceTypes.Light, oldest.DeviceType3);
            var older = new Device();
            SettingsStore.Apply(older, new List<NodeSettingData> { new NodeSettingData { Name = "DeviceType2", Value = 5 } });
            Assert.Equal(DeviceTypes.Blinds, older.DeviceType3);
        }
    }
}
