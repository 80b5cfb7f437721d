using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using BOSCommon.Client.Data;
using BOSCommon.Protocol;
using UICommon.Panels;
using Xunit;

namespace BOSConfig.Tests
{
    /// <summary>
    /// The connection side of the configuration program: stored profiles, the cloud lookup by access id and the
    /// web account import (against a local listener standing in for the cloud API), and finding servers on the LAN.
    /// </summary>
    [Collection("cloud")]
    public class ConnectionTests
    {
        /// <summary>A local listener that answers the cloud API's controller calls with fixed controllers.</summary>
        private sealed class CloudListener : IDisposable
        {
            private readonly HttpListener mListener = new();
            public readonly List<string> Requests = [];

            public CloudListener()
            {
                var port = FreeTcpPort();
                Url = $"http://127.0.0.1:{port}/";
                mListener.Prefixes.Add(Url);
                mListener.Start();
                Task.Run(Serve);
                Environment.SetEnvironmentVariable("BOS_API_URL", Url);
            }

            public string Url { get; }

            private async Task Serve()
            {
                while (mListener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await mListener.GetContextAsync(); } catch { return; }
                    var path = context.Request.Url.PathAndQuery;
                    lock (Requests) Requests.Add(path);
                    var query = context.Request.QueryString;
                    string body;
                    if (path.StartsWith("/api/bosclient/GetController?") && query["accessId"] == "AB12")
                        body = "{\"AccessID\":\"AB12\",\"Name\":\"Home\",\"LocalAddress\":\"https://127.0.0.1:8443/\",\"PublicAddress\":\"https://127.0.0.2:8443/\"}";
                    else if (path.StartsWith("/api/bosclient/GetControllers?") && query["userName"] == "ann" && query["password"] == "pw 1")
                        body = "[{\"AccessID\":\"AB12\",\"Name\":\"Home 2\",\"LocalAddress\":\"https://127.0.0.1:9443/\"},{\"AccessID\":\"CD34\",\"Name\":\"Office\",\"LocalAddress\":\"https://127.0.0.3/\"}]";
                    else
                    {
                        context.Response.StatusCode = 404;
                        body = "null";
                    }
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                Environment.SetEnvironmentVariable("BOS_API_URL", null);
                mListener.Stop();
            }
        }

        private static int FreeTcpPort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        private static void Call(object o, string method) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, [o, EventArgs.Empty]);

        [Fact]
        public void Profiles_are_stored_with_the_password_only_when_remembered()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            var settings = new ConnectionSettings { LastProfile = "b" };
            settings.ProfileList.Add(new ConnectionProfile { Name = "a", Manual = true, LocalAddress = "https://127.0.0.1/", UserName = "admin", Password = "secret", RememberMe = true });
            settings.ProfileList.Add(new ConnectionProfile { Name = "b", AccessID = "X1", UserName = "bob", Password = "hidden" });
            settings.Save(path);

            var loaded = ConnectionSettings.Load(path);
            File.Delete(path);

            Assert.Equal("b", loaded.LastProfile);
            Assert.Equal(["a", "b"], loaded.ProfileList.Select(p => p.Name));
            Assert.Equal("secret", loaded.ProfileList[0].Password);
            Assert.Equal("https://127.0.0.1/", loaded.ProfileList[0].LocalAddress);
            Assert.Equal("", loaded.ProfileList[1].Password);
            Assert.Equal("bob", loaded.ProfileList[1].UserName);
            Assert.Empty(ConnectionSettings.Load(path + ".missing").ProfileList);
        }

        [Fact]
        public void Adding_a_profile_by_access_id_takes_the_controller_from_the_cloud()
        {
            using var cloud = new CloudListener();
            var list = new List<ConnectionProfile>();
            var editor = new ProfileSettings();
            bool? completed = null;
            editor.ConnectionPropertiesComplete += ok => completed = ok;
            editor.ShowData(null, new ConnectionProfile(), list, true);
            Field<TextBox>(editor, "textBoxAccessID").Text = "AB12";
            Field<TextBox>(editor, "textBoxUserName").Text = "admin";

            Call(editor, "buttonOK_Click");

            Assert.True(completed);
            var profile = Assert.Single(list);
            Assert.Equal("Home", profile.Name);
            Assert.Equal("https://127.0.0.1:8443/", profile.LocalAddress);
            Assert.Equal("admin", profile.UserName);
        }

        [Fact]
        public void A_manual_profile_gets_https_addresses()
        {
            var list = new List<ConnectionProfile>();
            var editor = new ProfileSettings();
            editor.ShowData(null, new ConnectionProfile { Manual = true }, list, true);
            Field<TextBox>(editor, "textBoxServerName").Text = "Lab";
            Field<TextBox>(editor, "textBoxLocalAddress").Text = "127.0.0.1:8443";

            Call(editor, "buttonOK_Click");

            Assert.Equal("https://127.0.0.1:8443/", Assert.Single(list).LocalAddress);
        }

        [Fact]
        public void Importing_from_the_web_account_updates_known_and_adds_new_controllers()
        {
            using var cloud = new CloudListener();
            var host = new ProfilePanel { SettingsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json") };
            host.LoadPanel(null);
            host.Settings.ProfileList.Add(new ConnectionProfile { Name = "Home", AccessID = "AB12", LocalAddress = "https://127.0.0.1:8443/" });
            var import = new ImportPanel();
            import.ShowPanel(host);
            Field<TextBox>(import, "userNameText").Text = "ann";
            Field<TextBox>(import, "passwordText").Text = "pw 1";

            Call(import, "cmButtonImport_Click");

            Assert.Equal(["Home 2", "Office"], host.Settings.ProfileList.Select(p => p.Name));
            Assert.Equal("https://127.0.0.1:9443/", host.Settings.ProfileList[0].LocalAddress);
            Assert.Equal(2, ConnectionSettings.Load(host.SettingsPath).ProfileList.Count);
            File.Delete(host.SettingsPath);
        }

        [Fact]
        public void Servers_on_the_network_answer_the_find_request()
        {
            var port = FreeTcpPort();
            using var cts = new CancellationTokenSource();
            var answer = ServerDiscovery.AnswerAsync("Test server", cts.Token, port);
            Thread.Sleep(200);

            var found = ServerDiscovery.Find(TimeSpan.FromSeconds(1), port, IPAddress.Loopback);
            cts.Cancel();

            var server = Assert.Single(found);
            Assert.Equal("Test server", server.Name);
            Assert.Equal("127.0.0.1", server.IP);
        }
    }
}
