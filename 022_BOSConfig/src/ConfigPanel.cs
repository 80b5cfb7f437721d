using System.Net;
using System.Text;
using BOSCommon.Client.Data;
using BOSCommon.Config.Helpers;
using BOSCommon.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSCommon.References.Common;
using BOSConfig.Editors;
using BOSConfig.Editors.Common.Config.Controls;
using BOSConfig.Editors.Common.Config.Forms;
using BOSConfig.Editors.Common.Config.SettingsAdapters;
using BOSConfig.Forms;
using Newtonsoft.Json.Linq;
using DrawingImage = System.Drawing.Image;

namespace BOSConfig
{
    /// <summary>
    /// The configuration of one server: Login fetches the server's node tree (a copy that knows this panel), the tree
    /// is shown on the left and the selected node's settings (or its own configuration panel) on the right. Every
    /// change made on the copy goes to the server through Call (the server runs the same NodeHost member on its tree).
    /// The server's configuration interface is HTTP with JSON at the profile's address: config/login, config/call,
    /// config/copy and config/import; trees and arguments travel as the program's binary configurations (base64).
    /// </summary>
    public class ConfigPanel : UserControl, IConfig, IConfigLink
    {
        private readonly MainForm mMainForm;
        private readonly HttpClient mHttp = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly NodeTreeViewPanel mTreePanel = new NodeTreeViewPanel { Dock = DockStyle.Fill };
        private readonly Panel mEditorPanel = new Panel { Dock = DockStyle.Fill };
        private readonly PropertyGrid mSettingsGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly List<ISubnodeManager> mSubnodeManagers = new List<ISubnodeManager>();
        private readonly Dictionary<string, DrawingImage> mImages = new Dictionary<string, DrawingImage>();
        private string mAddress;
        private string mToken;

        public ConfigPanel(MainForm mainForm)
        {
            mMainForm = mainForm;
            // Laid out at the window's size from the start: Mono keeps tool strip items where a narrower first layout put them.
            Size = mainForm.ClientSize;
            var split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            split.Panel1.Controls.Add(mTreePanel);
            split.Panel2.Controls.Add(mEditorPanel);
            mEditorPanel.Controls.Add(mSettingsGrid);
            var tools = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            tools.Items.Add(new ToolStripButton("Export", null, (s, e) => ExportConfigurationToFile()) { Name = "Export" });
            tools.Items.Add(new ToolStripButton("Import", null, (s, e) => ImportNode()) { Name = "Import" });
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add(new ToolStripButton("Values", null, (s, e) => ShowValueSettings(TreeView.GetSelectedObject() ?? Configuration)));
            tools.Items.Add(new ToolStripButton("Functions", null, (s, e) => ShowFunctions(TreeView.GetSelectedObject() ?? Configuration)));
            tools.Items.Add(new ToolStripButton("Refresh", null, (s, e) => Reload()));
            tools.Items.Add(new ToolStripSeparator());
            tools.Items.Add(new ToolStripButton("Close", null, (s, e) => mMainForm.CloseConnection()));
            Controls.Add(split);
            Controls.Add(tools);
            Load += (s, e) => split.SplitterDistance = Math.Min(360, Math.Max(100, split.Width / 2));
            TreeView.EnableEditMode();
            TreeView.AfterSelect += (s, e) =>
            {
                if (e.Node?.Tag is NodeHost host) ShowSettings(host);
            };
            // The grid shows the node's settings as they are after a change (a filter may show or hide others).
            mSettingsGrid.PropertyValueChanged += (s, e) =>
            {
                if (mSettingsGrid.SelectedObject is SettingsInfoGridAdapter adapter) BeginInvoke(new Action(() => ShowSettings(adapter.Host)));
            };
        }

        public ConnectionProfile CurrentProfile { get; set; }

        public NodeHost Configuration { get; private set; }

        private NodeTreeView TreeView => mTreePanel.TreeView;

        #region Server link

        /// <summary>The addresses of the profile to try, the local one first.</summary>
        private IEnumerable<string> Addresses =>
            new[] { CurrentProfile.LocalAddress, CurrentProfile.PublicAddress }.Where(a => !string.IsNullOrEmpty(a)).Select(a => a.EndsWith("/") ? a : a + "/");

        private JObject Post(string command, JObject request)
        {
            if (mToken != null) request["Token"] = mToken;
            // Off the window's thread, so that waiting here can't hold up the answer.
            var (status, text) = Task.Run(async () =>
            {
                var response = await mHttp.PostAsync(mAddress + "config/" + command, new StringContent(request.ToString(), Encoding.UTF8, "application/json"));
                return (response.StatusCode, await response.Content.ReadAsStringAsync());
            }).Result;
            var answer = JObject.Parse(text);
            if (answer["Error"] != null) throw new ConfigurationException((string)answer["Error"], status);
            return answer;
        }

        /// <summary>Has the server's node at the path run a NodeHost member with the arguments; returns what it returned.</summary>
        public object Call(string path, string member, params object[] arguments) =>
            ConfigurationHelper.FromBase64((string)Post("call", new JObject { ["Path"] = path, ["Member"] = member, ["Arguments"] = ConfigurationHelper.ToBase64(arguments ?? new object[0]) })["Result"]);

        /// <summary>
        /// Logs in with the profile's user and fetches the server's tree; on failure tells why (wrong user or password,
        /// server not reached) and goes back to the profiles.
        /// </summary>
        public void Login()
        {
            string error = null;
            foreach (var address in Addresses)
            {
                mAddress = address;
                mToken = null;
                try
                {
                    var answer = Post("login", new JObject { ["UserName"] = CurrentProfile.UserName, ["Password"] = CurrentProfile.Password });
                    mToken = (string)answer["Token"];
                    ShowTree((NodeHost)ConfigurationHelper.FromBase64((string)answer["Configuration"]));
                    return;
                }
                catch (ConfigurationException exception)
                {
                    error = exception.Message;
                    break;
                }
                catch (Exception exception) when (exception is AggregateException || exception is HttpRequestException || exception is Newtonsoft.Json.JsonException)
                {
                    error = "The server at " + address + " can't be reached: " + exception.GetBaseException().Message;
                }
            }
            mMainForm.ErrorMessage(error ?? "The profile has no server address.");
            mMainForm.CloseConnection();
        }

        private void ShowTree(NodeHost configuration)
        {
            Configuration = configuration;
            Configuration.Init(this);
            TreeView.ShowConfiguration(this, Configuration);
            ShowSettings(Configuration);
        }

        /// <summary>Fetches the server's tree again.</summary>
        internal void Reload()
        {
            var path = TreeView.GetSelectedObject()?.Path;
            ShowTree(GetNodeCopy(""));
            if (path != null) SelectNode(path);
        }

        public void ClosePanel()
        {
            mToken = null;
        }

        private class ConfigurationException : Exception
        {
            public ConfigurationException(string message, HttpStatusCode status) : base(message)
            {
                Status = status;
            }

            public HttpStatusCode Status { get; }
        }

        #endregion

        #region IConfig

        /// <summary>A copy of the server's node at a path (with everything below it), as a tree of its own.</summary>
        public NodeHost GetNodeCopy(string path) => (NodeHost)ConfigurationHelper.FromBase64((string)Post("copy", new JObject { ["Path"] = path })["Configuration"]);

        public NodeHost ExportConfiguration(string path) => GetNodeCopy(path);

        public async Task ImportConfiguration(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                await stream.CopyToAsync(memory);
                Post("import", new JObject { ["Configuration"] = Convert.ToBase64String(memory.ToArray()) });
            }
            Invoke(new Action(Reload));
        }

        public object GetNodeObject(string path) => GetNodeCopy(path)?.NodeObject;

        public void SetValue(NodeHost host, string name, object value) => host.SetValue(name, value);

        public void RefreshSubnodes(NodeHost host) => RunOnPanel(() => TreeView.RefreshSubNodes(host));

        public void RefreshTreeNode(NodeHost host) => RunOnPanel(() => TreeView.RefreshSubNodes(host));

        private void RunOnPanel(Action action)
        {
            if (InvokeRequired) Invoke(action);
            else action();
        }

        public void SelectNode(string path) => TreeView.SelectPath(path);

        public object GetConfigNodes() => TreeView;

        /// <summary>The nodes outside a node whose references point at it or at a node below it.</summary>
        public List<string> FindExternalUsages(string path) =>
            Configuration.ToList().Where(h => h.Path != path && !h.Path.StartsWith(path + "\\"))
                .Where(h => SettingsStore.HostObjectsOf(h.NodeObject).OfType<ReferenceBase>()
                    .Any(r => r.ObjectName == path || (r.ObjectName ?? "").StartsWith(path + "\\")))
                .Select(h => h.Path).ToList();

        /// <summary>Shows a node's own configuration panel (NodeInfo.ConfigPanel) or else its settings.</summary>
        public void ShowSettings(NodeHost host)
        {
            mEditorPanel.Controls.Clear();
            var panelName = host.NodeTypeInfo.ConfigPanel;
            var panelType = string.IsNullOrEmpty(panelName) ? null : GetType().Assembly.GetType("BOSConfig.Editors." + panelName);
            if (panelType != null && typeof(IConfigPanel).IsAssignableFrom(panelType) && typeof(Control).IsAssignableFrom(panelType))
            {
                var panel = (Control)Activator.CreateInstance(panelType);
                panel.Dock = DockStyle.Fill;
                mEditorPanel.Controls.Add(panel);
                ((IConfigPanel)panel).LoadPanel(host);
                return;
            }
            mSettingsGrid.SelectedObject = new SettingsInfoGridAdapter(host, host.NodeObject.NodeSettings, null);
            mEditorPanel.Controls.Add(mSettingsGrid);
        }

        public void ShowValueSettings(NodeHost host)
        {
            var form = new ValueSettingForm(host);
            form.ShowNodeValues(host);
            form.Show(this);
        }

        public void ShowFunctions(NodeHost host)
        {
            var form = new FunctionsForm(host);
            form.ShowNodeFunctions();
            form.ShowDialog(this);
        }

        public void ShowHelp(string nodeObjectType)
        {
            var info = NamespaceBrowser.GetNodeTypeInfo(nodeObjectType);
            MessageBox.Show(this, info.Info ?? info.DisplayName, info.DisplayName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Opens a configuration file and takes nodes from it into the server's configuration (OpenForm).</summary>
        public void ImportNode()
        {
            using (var dialog = new OpenFileDialog { Filter = "Configuration|*.bos;*.bosBackup|All files|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
                var form = new OpenForm();
                form.Init(dialog.FileName, this, Configuration, TreeView.GetSelectedObject());
                form.ShowDialog(this);
            }
            Reload();
        }

        /// <summary>Exports the selected node (with everything below it) to a configuration file.</summary>
        public void ExportNode() => ExportToFile(TreeView.GetSelectedObject()?.Path ?? "");

        private void ExportConfigurationToFile() => ExportToFile("");

        private void ExportToFile(string path)
        {
            using (var dialog = new SaveFileDialog { Filter = "Configuration|*.bos", FileName = (path.Length == 0 ? Configuration.Name : path.Split('\\').Last()) + ".bos" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) ExportConfiguration(dialog.FileName, path);
            }
        }

        /// <summary>Writes the server's node at the path (with everything below it) to a configuration file, showing the progress.</summary>
        public void ExportConfiguration(string fileName, string path)
        {
            using (var status = new SaveFormStatus(this))
            {
                // Started once the dialog shows: the export's end closes it.
                status.Shown += (s, e) => status.Export(fileName, this, path);
                status.ShowDialog(this);
            }
        }

        public void Undo() => TreeView.GoBack();

        public void Redo() => TreeView.GoFwd();

        public DrawingImage GetIcon(string icon, int size) => BitmapGet.GetIcon(icon, size);

        public DrawingImage GetMedia(ImageReference image, int size) => BitmapGet.GetMedia(Configuration, image, size);

        public DrawingImage GetImageFromArray(byte[] data, string name, int size)
        {
            var key = name + "|" + size + "|" + data.Length;
            if (mImages.TryGetValue(key, out var image)) return image;
            try
            {
                using (var stream = new MemoryStream(data))
                using (var picture = DrawingImage.FromStream(stream))
                    image = new Bitmap(picture, size, size);
            }
            catch (ArgumentException)
            {
                image = BitmapGet.GetIcon(Path.GetExtension(name).TrimStart('.'), size);
            }
            return mImages[key] = image;
        }

        public Task SetDataFile(string path, Stream input, string fileName) =>
            Task.Run(() =>
            {
                using (var memory = new MemoryStream())
                {
                    input.CopyTo(memory);
                    Call(path, nameof(NodeHost.SetMediaData), memory.ToArray());
                }
            });

        public void RegisterSubnodeManager(ISubnodeManager manager) => mSubnodeManagers.Add(manager);

        #endregion
    }
}
