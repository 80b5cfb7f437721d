using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using BOSCommon.Client.Actions;
using BOSCommon.Data;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Services.Params;
using BOSCommon.ValueTypes;
using DorroFen;
using DorroFen.ClientDevices;
using DorroFen.TimeUtilities.Holidays;
using Xunit;

namespace AutomationServer.Tests
{
    /// <summary>A dimmer with a value of each kind and a function, for the theme and control tests.</summary>
    [Serializable]
    public class TestDimmer : NodeBase
    {
        public TestDimmer() { }
        public TestDimmer(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        [NodeValue(DisplayName = "On")] public bool On { get; set; }
        [NodeValue(DisplayName = "Level", Template = "Percent [%]")] public int Level { get; set; }
        [NodeValue(DisplayName = "Power")] public double Power { get; set; }
        [NodeValue(Hidden = true)] public int Internal { get; set; }
        [NodeFunction(DisplayName = "Toggle")] public void Toggle() => On = !On;
    }

    /// <summary>
    /// The server stand-in running 023's system tree (building, users, messaging, time, translations, media) with a
    /// TelvaZo theme, the web site on 127.0.0.1 playing the maker's cloud and a local SMTP listener as mail server.
    /// </summary>
    internal sealed class SystemServer : IDisposable
    {
        private readonly HttpListener mWebsite;
        private readonly TcpListener mSmtp;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "bos-system-" + Guid.NewGuid().ToString("N"));
        public readonly ConcurrentQueue<string> CloudPosts = new ConcurrentQueue<string>();
        public readonly ConcurrentQueue<string> Mails = new ConcurrentQueue<string>();
        public readonly BOSServer.BOSServerMain Server;

        public SystemServer(string messaging = "", Action<string> prepare = null)
        {
            var websitePort = ServiceTests.FreePort();
            mWebsite = AlexaTests.Website(websitePort, CloudPosts);
            mSmtp = new TcpListener(IPAddress.Loopback, 0);
            mSmtp.Start();
            Task.Run(AcceptMails);
            Directory.CreateDirectory(Folder);
            prepare?.Invoke(Folder);
            var smtpPort = ((IPEndPoint)mSmtp.LocalEndpoint).Port;
            File.WriteAllText(Path.Combine(Folder, "BOSServer.json"), ("{ 'WebsiteUrl': 'http://127.0.0.1:" + websitePort + "/', 'StateFile': 'tree.json', 'Tree': {" +
                " 'Name': 'Building', 'Type': 'DorroFen.Building, DorroFen', 'Nodes': [" +
                " { 'Name': 'General', 'Type': 'DorroFen.General, DorroFen', 'Nodes': [" +
                "   { 'Name': 'Users', 'Type': 'DorroFen.Users, DorroFen', 'Nodes': [" +
                "     { 'Name': 'Owner', 'Type': 'DorroFen.User, DorroFen', 'Settings': { 'Username': 'owner', 'Password': 'owner-pass'," +
                "       'EmailAddress': 'owner@example.com', 'FirstName': 'Olivia', 'Theme': { 'ObjectName': 'Themes\\\\Home' } } }," +
                "     { 'Name': 'Guest', 'Type': 'DorroFen.User, DorroFen', 'Settings': { 'Username': 'guest', 'Password': 'guest-pass', 'Privileges': 'Guest'," +
                "       'Language': 'de', 'Theme': { 'ObjectName': 'Themes\\\\Home' } } } ] }," +
                "   { 'Name': 'Messaging', 'Type': 'DorroFen.Messaging, DorroFen', 'Settings': { 'EnableInternalMail': true, 'MailFrom': 'server@example.com'," +
                "     'SMTPServer': '127.0.0.1', 'SMTPPort': " + smtpPort + ", 'UseTLS': false" + messaging + " } }," +
                "   { 'Name': 'Time', 'Type': 'DorroFen.Time, DorroFen' }," +
                "   { 'Name': 'Translations', 'Type': 'DorroFen.Translations, DorroFen' }," +
                "   { 'Name': 'Files', 'Type': 'DorroFen.Media, DorroFen' } ] }," +
                " { 'Name': 'Dimmer', 'Type': 'AutomationServer.Tests.TestDimmer, AutomationServer.Tests' }," +
                " { 'Name': 'Themes', 'Type': 'DorroFen.Themes, DorroFen', 'Nodes': [ { 'Name': 'Home', 'Type': 'TelvaZo.Nodes.MainNode, TelvaZo', 'Nodes': [" +
                "   { 'Name': 'Living Room', 'Type': 'TelvaZo.Nodes.PanelNode, TelvaZo', 'Settings': { 'Controls': [" +
                "     { '$type': 'TelvaZo.Controls.Boolean, TelvaZo', 'ObjectValue': { 'ObjectName': 'Dimmer', 'PropertyName': 'On' } } ] } }," +
                "   { 'Name': 'Cellar', 'Type': 'TelvaZo.Nodes.PanelNode, TelvaZo', 'Settings': { 'Users': { 'Persons': [ { 'ObjectName': 'General\\\\Users\\\\Owner' } ] } } }," +
                "   { 'Name': 'Service', 'Type': 'TelvaZo.Nodes.PanelNode, TelvaZo', 'Settings': { 'Admin': true } } ] } ] } ] } }").Replace('\'', '"'));
            Server = new BOSServer.BOSServerMain(Path.Combine(Folder, "BOSServer.json"));
            Server.Start();
        }

        public NodeHost Host(string path) => Server.MainNode.GetNode(path);
        public T Node<T>(string path) => (T)(object)Host(path).NodeObject;

        /// <summary>A mail server that takes every message (SMTP without TLS) and keeps what DATA carried.</summary>
        private void AcceptMails()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = mSmtp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine("220 test");
                    var data = new StringBuilder();
                    var inData = false;
                    for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        if (inData)
                        {
                            if (line == ".") { inData = false; Mails.Enqueue(data.ToString()); writer.WriteLine("250 queued"); }
                            else data.AppendLine(line);
                        }
                        else if (line.StartsWith("DATA")) { inData = true; writer.WriteLine("354 go on"); }
                        else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
            }
        }

        public void Dispose()
        {
            Server.Stop();
            mWebsite.Close();
            mSmtp.Stop();
        }
    }

    /// <summary>023's system nodes in the server stand-in, and the rules their jobs rest on.</summary>
    [Collection("BOSUrls")]
    public class SystemNodeTests
    {
        [Fact]
        public void UsersLogInWithHashedPasswordsAndChangeTheirLogin()
        {
            using (var system = new SystemServer())
            {
                var owner = system.Node<User>("General\\Users\\Owner");
                Assert.True(owner.CheckLogin(new LoginParams { UserName = "owner", Password = "owner-pass" }, true));
                Assert.False(owner.CheckLogin(new LoginParams { UserName = "owner", Password = "wrong" }, false));
                Assert.False(system.Node<User>("General\\Users\\Guest").CheckLogin(new LoginParams { UserName = "guest", Password = "guest-pass" }, true));

                Assert.Equal(-3, owner.ChangeLogin(new CMString("owner"), new CMString("short")));
                Assert.Equal(-2, owner.ChangeLogin(new CMString("guest"), new CMString("long-enough")));
                Assert.Equal(0, owner.ChangeLogin(new CMString("olivia"), new CMString("new-password")));
                Assert.True(owner.CheckLogin(new LoginParams { UserName = "olivia", Password = "new-password" }, false));
            }
        }

        [Fact]
        public void AlertsReachTheTimelineTheMailServerAndTheClients()
        {
            using (var system = new SystemServer(", 'EnableEmail': true"))
            {
                var owner = system.Node<User>("General\\Users\\Owner");
                system.Node<Users>("General\\Users").SendAlert(new CMString("Window open"));
                Assert.Equal(1, owner.NewAlerts);
                Assert.Equal(("Alert", "Window open", EventType.Alert), (owner.LastEvent.Subject, owner.LastEvent.Message, owner.LastEvent.MessageType));
                ServiceTests.WaitFor(() => system.Mails.Any());
                Assert.Contains("owner@example.com", system.Mails.Single());
                Assert.Contains("Window open", system.Mails.Single());

                Assert.Single(owner.GetTimeline(0, "window", null));
                Assert.Empty(owner.GetTimeline(0, "door", null));
                Assert.Equal(0, owner.NewAlerts);
            }
        }

        [Fact]
        public void InternalMailGoesToTheRecipientsOnly()
        {
            using (var system = new SystemServer())
            {
                var owner = system.Node<User>("General\\Users\\Owner");
                var guest = system.Node<User>("General\\Users\\Guest");
                owner.SendMessage("Dinner", "At eight", "", new object[] { "General\\Users\\Guest" });
                Assert.Equal(1, guest.NewMail);
                Assert.Equal(("Dinner", "General\\Users\\Owner", "Olivia"), (guest.LastEvent.Subject, guest.LastEvent.From, guest.LastEvent.FromDisplay));
                Assert.Equal(0, owner.NewMail);
                Assert.Equal("Guest", owner.LastEvent.To);
            }
        }

        [Fact]
        public void InternalMailToEveryoneIsSeenByEachRecipientOnItsOwn()
        {
            using (var system = new SystemServer())
            {
                var owner = system.Node<User>("General\\Users\\Owner");
                var guest = system.Node<User>("General\\Users\\Guest");
                var visitor = (User)system.Host("General\\Users").AddSubnodeCopy(system.Host("General\\Users\\Guest")).NodeObject;
                owner.SendMessage("Dinner", "At eight", "", new object[0]);
                Assert.Equal((1, 1), (guest.NewMail, visitor.NewMail));
                Assert.Single(guest.GetTimeline(0, null, null));
                Assert.Equal((0, 1), (guest.NewMail, visitor.NewMail));
            }
        }

        [Fact]
        public void ClientDevicesGetThemeActionsAndPushNotifications()
        {
            using (var system = new SystemServer())
            {
                var owner = system.Node<User>("General\\Users\\Owner");
                var phone = (AndroidClient)owner.SetClientDevice("10.0.0.5", "Phone", "Android", "token-1");
                Assert.Equal(("Phone", "owner", true, "10.0.0.5"), (phone.DeviceName, phone.UserName, phone.Online, phone.IP));
                Assert.Same(phone, owner.SetClientDevice("10.0.0.6", "Phone", "Android", "token-2"));
                Assert.Equal("token-2", phone.PushToken);
                Assert.Null(system.Node<User>("General\\Users\\Guest").SetClientDevice("10.0.0.7", "Phone", "iOS", "t"));

                system.Host("Themes\\Home").CallFunction("SpeakText", "Dinner is ready");
                phone.OpenUrl("http://example.com/");
                var actions = owner.GetClientActions(DateTime.Now.AddMinutes(-1), "Phone").Select(a => a.Action).ToList();
                Assert.Equal("Dinner is ready", actions.OfType<SpeakText>().Single().Text);
                Assert.Equal("http://example.com/", actions.OfType<RunProgram2>().Single().AndroidUrl);
                Assert.Empty(owner.GetClientActions(DateTime.Now.AddMinutes(1), "Phone"));
                Assert.Single(system.Node<User>("General\\Users\\Guest").GetClientActions(DateTime.Now.AddMinutes(-1), null));

                owner.SendPush(new CMString("Door bell"));
                ServiceTests.WaitFor(() => system.CloudPosts.Any(p => p.StartsWith("/api/bosserver/SendNotificationAndroid ")));
                Assert.Contains("\"token\":\"token-2\"", system.CloudPosts.Single(p => p.StartsWith("/api/bosserver/SendNotificationAndroid ")));
            }
        }

        [Fact]
        public void TheBuildingServesLicenceLogAndStartedValue()
        {
            using (var system = new SystemServer())
            {
                var building = system.Node<Building>("");
                Assert.Same(system.Server.License, building.GetLicense());
                Assert.True(building.Started);
                building.LogMessage(BOSCommon.Log.Common.MessageType.Error, "test", new CMString("Pump failed"));
                system.Server.LogDeviceMessage(BOSCommon.Log.Common.MessageType.Info, "test", "Dimmer", "Dimmer ready");
                Assert.Equal("Dimmer ready", system.Node<User>("General\\Users\\Owner").LastServerMessage.Message);

                var devices = nameof(Building.LogType.Devices);
                Assert.Equal("Dimmer ready", ((DevicesLog)building.GetDeviceLog(devices, new LogFilter { Limit = 1 }).Single()).Message);
                Assert.Equal("Pump failed", ((DevicesLog)building.GetDeviceLog(devices, new LogFilter { SearchText = "message:pump" }).Single()).Message);
                Assert.Single(building.GetDeviceLog(devices, new LogFilter { SearchText = "device:dimmer" }));
                Assert.Empty(building.GetDeviceLog(devices, new LogFilter { EndTime = DateTime.Now.AddHours(-1) }));
                building.ClearLog(devices);
                Assert.Empty(building.GetDeviceLog(devices, new LogFilter()));
            }
        }

        [Fact]
        public void TimeShowsTodaysHolidayAndTranslationsServeTheUsersLanguage()
        {
            using (var system = new SystemServer())
            {
                var time = system.Node<Time>("General\\Time");
                time.Holidays.Add(new Holiday { Name = "Test Day", Type = HolidayType.FixedDay, Month2 = DateTime.Today.Month, Day2 = DateTime.Today.Day });
                time.Update();
                Assert.Equal((true, "Test Day", false), (time.IsHoliday, time.HolidayName, time.IsWorkingDay));
                var stamp = Time.JavaTimeStampToDateTime(1700000000000);
                Assert.Equal(stamp.ToShortTimeString() + " " + stamp.ToShortDateString(), time.GetDateString("/Date(1700000000000+0100)/"));

                var translations = system.Node<Translations>("General\\Translations");
                translations.RegisterTranslationString("", "Alert");
                var table = translations.SelectLanguages(new[] { new System.Globalization.CultureInfo("de") });
                table.Rows.Cast<System.Data.DataRow>().Single(r => (string)r["text"] == "Alert")["de"] = "Alarm";
                system.Node<User>("General\\Users\\Guest").SendAlert(new CMString("Fenster offen"));
                Assert.Equal("Alarm", system.Node<User>("General\\Users\\Guest").LastEvent.Subject);
                Assert.Equal("en,de", DorroFen.Helpers.AvailableLanguages.GetAvailableLanguagesString());
            }
        }

        [Fact]
        public void TheMediaFolderFollowsTheBuildingsFiles()
        {
            using (var system = new SystemServer(prepare: folder =>
                   {
                       Directory.CreateDirectory(Path.Combine(folder, "data", "Media", "Images", "Rooms"));
                       File.WriteAllText(Path.Combine(folder, "data", "Media", "Images", "Rooms", "kitchen.png"), "png");
                       File.WriteAllText(Path.Combine(folder, "data", "Media", "Images", "notes.txt"), "text");
                       File.WriteAllText(Path.Combine(folder, "data", "Media", "Images", "Door.PNG"), "png");
                       Directory.CreateDirectory(Path.Combine(folder, "data", "Media", "Sounds"));
                       File.WriteAllText(Path.Combine(folder, "data", "Media", "Sounds", "Bell.MP3"), "mp3");
                   }))
            {
                var kitchen = system.Host("General\\Files\\Images\\Rooms\\kitchen.png");
                Assert.IsType<DorroFen.MediaFile.ImageFile>(kitchen.NodeObject);
                Assert.IsType<DorroFen.MediaFile.ImageFile>(system.Host("General\\Files\\Images\\Door.PNG")?.NodeObject);
                Assert.IsType<DorroFen.MediaFile.SoundFile>(system.Host("General\\Files\\Sounds\\Bell.MP3")?.NodeObject);
                Assert.Null(system.Host("General\\Files\\Images\\notes.txt"));
                var images = system.Node<Media>("General\\Files").GetImages("General\\Files\\Images\\Rooms");
                Assert.Equal("General\\Files\\Images\\Rooms\\kitchen.png", images.Images.Single().ObjectName);
                using (var content = ((DorroFen.MediaFile.ImageFile)kitchen.NodeObject).GetDataFile())
                    Assert.Equal("png", new StreamReader(content).ReadToEnd());
            }
        }

        [Fact]
        public void GeneralCreatesTheApiWithTheBridgesAndRpcChecksItsLogin()
        {
            using (var system = new SystemServer())
            {
                Assert.Equal(new[] { "RPC", "Alexa", "Google Smart Home", "HomeKit" }, system.Host("General\\API").Nodes.Select(n => n.Name));
                var rpc = system.Node<RPC>("General\\API\\RPC");
                var login = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("RPC:" + rpc.Password));
                Assert.False(rpc.CheckLogin(login));
                rpc.Enabled = true;
                Assert.True(rpc.CheckLogin(login));
                Assert.False(rpc.CheckLogin("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("RPC:wrong"))));
            }
        }

        [Fact]
        public void HolidaysFollowTheirCalendarRules()
        {
            Holiday Make(Action<Holiday> set)
            {
                var holiday = new Holiday { Name = "H" };
                set(holiday);
                return holiday;
            }
            var from = new DateTime(2024, 3, 1);
            var easter = Make(h => { h.Name = "Easter"; h.Type = HolidayType.Easter; });
            var monday = Make(h => { h.Name = "Easter Monday"; h.Type = HolidayType.DaysAfterHoliday; h.HolidayName = "Easter"; h.DaysAfterHoliday = 1; });
            var mothersDay = Make(h => { h.Type = HolidayType.WeekOfMonth; h.Month5 = 5; h.WeekOfMonth = 2; h.DayOfWeek5 = DayOfWeek.Sunday; });
            var christmas = Make(h => { h.Type = HolidayType.FixedDay; h.Month2 = 12; h.Day2 = 25; });
            var leapDay = Make(h => { h.Type = HolidayType.FixedDay; h.Month2 = 2; h.Day2 = 29; });
            var leapWeekday = Make(h => { h.Type = HolidayType.WeekdayOnOrAfter; h.Month4 = 2; h.Day4 = 29; });
            var list = new List<Holiday> { easter, monday, mothersDay, christmas, leapDay, leapWeekday };
            foreach (var holiday in list) holiday.Calculate(from, list);
            Assert.Equal((new DateTime(2028, 2, 29), new DateTime(2028, 2, 29)), (leapDay.Date, leapWeekday.Date));
            var lastFullWeek = Make(h => { h.Type = HolidayType.LastFullWeekOfMonth; h.Month3 = 3; h.DayOfWeek3 = DayOfWeek.Sunday; });
            lastFullWeek.Calculate(new DateTime(2024, 3, 28), list);
            Assert.Equal(new DateTime(2025, 3, 23), lastFullWeek.Date);
            Assert.Equal(new DateTime(2024, 3, 31), easter.Date);
            Assert.Equal(new DateTime(2024, 4, 1), monday.Date);
            Assert.Equal(new DateTime(2024, 5, 12), mothersDay.Date);
            Assert.Equal(new DateTime(2024, 12, 25), christmas.Date);
            Assert.Same(christmas, HolidayCalculator.Calculate(list, new DateTime(2024, 12, 25)));
            Assert.Null(HolidayCalculator.Calculate(list, new DateTime(2024, 12, 24)));
        }

        [Fact]
        public void TheSunRisesAndSetsTwelveHoursApartAtTheEquator()
        {
            var root = new NodeHost("Root", new EmptyNode(), null);
            var sun = new Sun { Latitude = 0, Longitude = 0 };
            root.AddSubnode("Sun", sun);
            root.Init();
            root.Start();
            try
            {
                var day = sun.Sunset - sun.Sunrise;
                if (day < TimeSpan.Zero) day += TimeSpan.FromDays(1);
                Assert.InRange(day.TotalMinutes, 12 * 60, 12 * 60 + 15);
                Assert.Equal(sun.Sunrise.Add(TimeSpan.FromMinutes(15)).Minutes, sun.DayTime.Minutes);
                Assert.Equal(1, new[] { sun.Dawn, sun.Day, sun.Dusk, sun.Night }.Count(phase => phase));
            }
            finally
            {
                root.Stop();
            }
        }
    }
}
