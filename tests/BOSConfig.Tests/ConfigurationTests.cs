using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using BOSCommon.Client.Data;
using BOSCommon.Helpers;
using BOSCommon.Node.Common;
using BOSCommon.ValueTypes;
using BOSConfig.Editors.Common.Config.Controls;
using BOSConfig.Editors.Common.Config.Forms;
using BOSConfig.PropertyEditor;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Forms;
using BOSConfig.Validators.EIB;
using BOSConfig.Validators.General;
using Xunit;

namespace BOSConfig.Tests
{
    /// <summary>The server stand-in with the system nodes of 023: an administrator admin/Pass and a user guest/Pass.</summary>
    public sealed class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Folder = Path.Combine(Path.GetTempPath(), "bosconfig-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            var configuration = Path.Combine(Folder, "BOSServer.json");
            File.WriteAllText(configuration, ("{ 'ConfigPort': " + Port + ", 'Tree': { 'Name': 'Building', 'Type': 'DorroFen.Building, DorroFen', 'Nodes': [" +
                " { 'Name': 'General', 'Type': 'DorroFen.General, DorroFen', 'Nodes': [ { 'Name': 'Files', 'Type': 'DorroFen.Media, DorroFen', 'Nodes': [" +
                "   { 'Name': 'Images', 'Type': 'DorroFen.MediaFile.ImageFolder, DorroFen' }, { 'Name': 'Sounds', 'Type': 'DorroFen.MediaFile.SoundFolder, DorroFen' } ] } ] }," +
                " { 'Name': 'Users', 'Type': 'DorroFen.Users, DorroFen', 'Nodes': [" +
                "   { 'Name': 'Admin', 'Type': 'DorroFen.User, DorroFen', 'Settings': { 'Username': 'admin', 'Password': 'Pass', 'Privileges': 'Admin' } }," +
                "   { 'Name': 'Guest', 'Type': 'DorroFen.User, DorroFen', 'Settings': { 'Username': 'guest', 'Password': 'Pass', 'Privileges': 'Normal' } } ] } ] } }").Replace('\'', '"'));
            Server = new BOSServer.BOSServerMain(configuration);
            Server.Start();
        }

        public BOSServer.BOSServerMain Server { get; }
        public int Port { get; }
        public string Folder { get; }

        public ConnectionProfile Profile(string password = "Pass", int? port = null, string user = "admin") => new ConnectionProfile
        {
            Name = "Test", Manual = true, LocalAddress = $"http://127.0.0.1:{port ?? Port}/", UserName = user, Password = password,
        };

        public void Dispose() => Server.Stop();
    }

    /// <summary>
    /// The configuration program against the server stand-in, as its main form joins it: connecting with a profile shows
    /// the server's tree, a setting changed in the settings grid is the server's, the configuration is exported to a file
    /// and imported back, a wrong password or address ends in the program's own error; and the validators of settings.
    /// </summary>
    [Collection("cloud")]
    public class ConfigurationTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture mServer;

        public ConfigurationTests(ServerFixture server)
        {
            mServer = server;
        }

        private static MainForm Connect(ConnectionProfile profile, List<string> messages = null)
        {
            var form = new MainForm();
            form.Show();
            var watch = new System.Windows.Forms.Timer { Interval = 100 };
            watch.Tick += (s, e) =>
            {
                // The program's error message box: its text is kept and it is closed, as a user would.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages?.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            watch.Start();
            form.ConnectTo(profile);
            watch.Stop();
            return form;
        }

        private static void SetInGrid(NodeHost host, string setting, object value)
        {
            var adapter = new SettingsInfoGridAdapter(host, host.NodeObject.NodeSettings, null);
            ((ICustomTypeDescriptor)adapter).GetProperties().Find(setting, false).SetValue(adapter, value);
        }

        [Fact]
        public void AProfileConnectsAndTheServersTreeIsShown()
        {
            using (var form = Connect(mServer.Profile()))
            {
                Assert.NotNull(form.ConfigPanel);
                var tree = (NodeTreeView)form.ConfigPanel.GetConfigNodes();
                var root = tree.Nodes.Cast<TreeNode>().Single();
                Assert.Equal("Building", root.Text);
                Assert.Equal(new[] { "General", "Users" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "Admin", "Guest" }, root.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Same(form.ConfigPanel, ((NodeHost)root.Nodes[1].Nodes[0].Tag).Config);
            }
        }

        [Fact]
        public void ASettingChangedInTheGridIsHeldByTheServer()
        {
            using (var form = Connect(mServer.Profile()))
            {
                var guest = form.ConfigPanel.Configuration.GetNode("Users\\Guest");
                SetInGrid(guest, "FirstName", "Ann");

                Assert.Equal("Ann", mServer.Server.MainNode.GetNode("Users\\Guest").GetSetting("FirstName"));
                Assert.Equal("Ann", guest.GetSetting("FirstName"));
                Assert.Equal("Ann", form.ConfigPanel.GetNodeCopy("Users\\Guest").GetSetting("FirstName"));
            }
        }

        [Fact]
        public void TheConfigurationIsExportedToAFileAndImportedBack()
        {
            var file = Path.Combine(mServer.Folder, "export.bos");
            using (var form = Connect(mServer.Profile()))
            {
                var panel = form.ConfigPanel;
                SetInGrid(panel.Configuration.GetNode("Users\\Admin"), "LastName", "Before");
                panel.ExportConfiguration(file, "");
                SetInGrid(panel.Configuration.GetNode("Users\\Admin"), "LastName", "After");
                Assert.Equal("After", mServer.Server.MainNode.GetNode("Users\\Admin").GetSetting("LastName"));

                NodeHost exported;
                using (var stream = File.OpenRead(file)) exported = ConfigurationHelper.LoadFromStream(stream, true);
                Assert.Equal("Before", exported.GetNode("Users\\Admin").GetSetting("LastName"));
                var exportedTree = exported.ToList().Select(h => h.Path).ToList();
                exported.Init(panel);
                using (var import = new SaveFormStatus(panel))
                {
                    // As the opened configuration's Upload does, once the dialog shows.
                    import.Shown += (s, e) => import.Upload(exported);
                    Assert.Equal(DialogResult.OK, import.ShowDialog());
                }
                Assert.Equal("Before", mServer.Server.MainNode.GetNode("Users\\Admin").GetSetting("LastName"));
                // Exactly the exported tree: the nodes that a node makes when it starts (General's API) are not made twice.
                Assert.Contains("General\\API", exportedTree);
                Assert.Equal(exportedTree, mServer.Server.MainNode.ToList().Select(h => h.Path));
            }
        }

        private static IEnumerable<Control> Descendants(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

        private static IEnumerable<GridItem> Descendants(GridItem item) => new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Descendants));

        [Fact]
        public void AFunctionRunFromTheFunctionsGridIsCalledOnTheServer()
        {
            using (var form = Connect(mServer.Profile()))
            {
                var guest = mServer.Server.MainNode.GetNode("Users\\Guest");
                var alerts = (int)guest.GetValue("NewAlerts");
                using (var functions = new FunctionsForm(form.ConfigPanel.Configuration.GetNode("Users\\Guest")))
                {
                    functions.ShowNodeFunctions();
                    functions.Show();
                    var grid = Descendants(functions).OfType<PropertyGrid>().Single();
                    var root = grid.SelectedGridItem;
                    while (root.Parent != null) root = root.Parent;
                    var sendAlert = Descendants(root).Single(i => i.Label == "Send Alert");
                    // The parameters' dialog: the message is entered and OK pressed, as a user would.
                    var user = new System.Windows.Forms.Timer { Interval = 100 };
                    user.Tick += (s, e) =>
                    {
                        foreach (var run in Application.OpenForms.OfType<FunctionRunForm>().ToList())
                        {
                            Descendants(run).OfType<GenericValueEditor>().Single().Value = new CMString("Window open");
                            Descendants(run).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                        }
                    };
                    user.Start();
                    // The row's "..." button (the grid's view opens the row's editor).
                    var view = Descendants(grid).OfType<System.Windows.Forms.Design.IWindowsFormsEditorService>().Single();
                    sendAlert.GetType().GetMethod("EditValue").Invoke(sendAlert, new object[] { view });
                    user.Stop();
                }
                Assert.Equal(alerts + 1, guest.GetValue("NewAlerts"));
            }
        }

        [Fact]
        public void AValuesUnitEnteredInTheValuesDialogIsHeldByTheServer()
        {
            using (var form = Connect(mServer.Profile()))
            {
                using (var units = new ValueDataEditor())
                {
                    units.ShowData(form.ConfigPanel.Configuration.GetNode("Users\\Guest").GetValueData("NewAlerts"));
                    units.Shown += (s, e) =>
                    {
                        Descendants(units).OfType<Label>().Single(l => l.Text == "Unit").Parent.Controls.OfType<TextBox>().Single().Text = "alerts";
                        Descendants(units).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    };
                    Assert.Equal(DialogResult.OK, units.ShowDialog());
                }
                Assert.Equal("alerts", mServer.Server.MainNode.GetNode("Users\\Guest").GetValueData("NewAlerts").Unit);
                Assert.Equal("alerts", form.ConfigPanel.GetNodeCopy("Users\\Guest").GetValueData("NewAlerts").Unit);
            }
        }

        [Fact]
        public void AValueRefreshedInTheValuesPanelShownTwiceIsNotSentToTheServer()
        {
            using (var form = Connect(mServer.Profile()))
            using (var panel = new ValueSettingPanel())
            {
                var guest = form.ConfigPanel.Configuration.GetNode("Users\\Guest");
                panel.ShowNodeValues(guest, false);
                panel.ShowNodeValues(guest, false);

                // A change the node reports is only shown in the grid, not written back to the node.
                panel.RefreshValues("GoogleHomeAPIConnected", true);

                Assert.False((bool)mServer.Server.MainNode.GetNode("Users\\Guest").GetValue("GoogleHomeAPIConnected"));
            }
        }

        [Fact]
        public void ThePanelsAndEditorsTheNodesNameAreTheProgramsAndOpenForTheirNodes()
        {
            var program = typeof(MainForm).Assembly;
            var types = typeof(DorroFen.Building).Assembly.GetTypes().Concat(typeof(TelvaZo.Nodes.MainNode).Assembly.GetTypes()).ToList();
            foreach (var panel in types.Select(t => t.GetCustomAttribute<BOSCommon.Node.Attributes.NodeInfoAttribute>(false)?.ConfigPanel).Where(n => n != null))
                Assert.True(typeof(BOSConfig.Editors.IConfigPanel).IsAssignableFrom(program.GetType("BOSConfig.Editors." + panel)), panel);
            var editors = types.SelectMany(t => t.GetProperties().Select(p => p.GetCustomAttribute<BOSCommon.Object.Attributes.SettingInfoAttribute>(true)?.Editor))
                .Concat(types.Select(t => t.GetCustomAttribute<BOSCommon.Object.Attributes.EditorAttribute>(false)?.Editor));
            foreach (var editor in editors.Where(n => n != null))
                Assert.True(typeof(System.Drawing.Design.UITypeEditor).IsAssignableFrom(program.GetType("BOSConfig.Editors." + editor)), editor);

            using (var form = Connect(mServer.Profile()))
            {
                foreach (var (path, panel) in new[] { ("General\\Files", typeof(BOSConfig.Editors.General.Config.MediaPanel)), ("General\\Files\\Images", typeof(BOSConfig.Editors.General.Config.ImagesPanel)) })
                {
                    form.ConfigPanel.SelectNode(path);
                    Assert.Single(Descendants(form.ConfigPanel), c => c.GetType() == panel);
                }
                // A double click beside the media folder's files (none selected) leaves all as it is.
                var files = Descendants(form.ConfigPanel).OfType<ListView>().Single();
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(files, new object[] { EventArgs.Empty });
            }
        }

        [Fact]
        public void AnOpenedConfigurationsNodeIsMergedIntoOrReplacesANodeOfTheServer()
        {
            using (var form = Connect(mServer.Profile()))
            {
                var panel = form.ConfigPanel;
                void Run(Action<SaveFormStatus> start)
                {
                    using (var status = new SaveFormStatus(panel))
                    {
                        status.Shown += (s, e) => start(status);
                        Assert.Equal(DialogResult.OK, status.ShowDialog());
                    }
                }

                // A configuration opened from a file: a copy that is no panel's, changed there.
                var users = panel.GetNodeCopy("Users");
                users.AddSubnode("Carol", new DorroFen.User { Username = "carol" });
                users.GetNode("Guest").SetSetting("FirstName", "Zed");

                Run(status => status.Merge(users, panel.Configuration.GetNode("Users")));
                var server = mServer.Server.MainNode.GetNode("Users");
                Assert.Equal(new[] { "Admin", "Guest", "Carol" }, server.GetNodes().Select(n => n.Name));
                Assert.NotEqual("Zed", server.GetNode("Guest").GetSetting("FirstName"));

                Run(status => status.Replace(users.GetNode("Guest"), panel.Configuration.GetNode("Users\\Guest")));
                Assert.Equal(new[] { "Admin", "Carol", "Guest" }.OrderBy(n => n), server.GetNodes().Select(n => n.Name).OrderBy(n => n));
                Assert.Equal("Zed", server.GetNode("Guest").GetSetting("FirstName"));
                Assert.Equal("guest", server.GetNode("Guest").GetSetting("Username"));

                server.GetNode("Carol").Remove();
            }
        }

        [Fact]
        public void AWrongPasswordOrAddressEndsInTheProgramsErrorAndTheProfilesAgain()
        {
            var messages = new List<string>();
            using (var form = Connect(mServer.Profile("wrong"), messages))
            {
                Assert.Equal(new[] { "Wrong user name or password." }, messages);
                Assert.Null(form.ConfigPanel);
                Assert.Same(form.ConnectionPanel, form.Controls.Cast<Control>().Single());
            }

            // A user who is no administrator knows the password but may not configure.
            messages.Clear();
            using (var form = Connect(mServer.Profile(user: "guest"), messages))
            {
                Assert.Equal(new[] { "The user has no access to the configuration." }, messages);
                Assert.Null(form.ConfigPanel);
            }

            messages.Clear();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var form = Connect(mServer.Profile(port: closedPort), messages))
            {
                Assert.StartsWith($"The server at http://127.0.0.1:{closedPort}/ can't be reached", messages.Single());
                Assert.Null(form.ConfigPanel);
            }
        }

        [Fact]
        public void ValidatorsCheckAndCorrectWhatIsEntered()
        {
            using (var form = Connect(mServer.Profile()))
            {
                var admin = form.ConfigPanel.Configuration.GetNode("Users\\Admin");
                var username = new UsernameValidator();
                Assert.False(username.Validate(admin, "guest"));
                Assert.Equal("Username guest already exists.", username.Message);
                Assert.False(username.Validate(admin, ""));
                Assert.True(username.Validate(admin, "ann"));
            }

            var address = new AddressValidator();
            Assert.Equal("1/2/3", address.GetCorrectedValue("1 2 3"));
            Assert.Equal("1/2/3", address.GetCorrectedValue("1.2.3"));
            Assert.True(address.Validate(null, "31/7/255"));
            Assert.True(address.Validate(null, "4000"));
            Assert.False(address.Validate(null, "32/0/0"));
            Assert.False(address.Validate(null, "1/8/0"));

        }
    }
}
