/*
 * Stand-in for the automation server, which is not in the code base: only the host's part of it.
 * Start reads the server configuration (BOSServer.json beside the program, or the file named by the
 * environment variable BOS_SERVER_CONFIG), loads the node plug-in assemblies from its PluginFolder,
 * builds the node tree under a NodeHost (from StateFile when an earlier run saved one, else from Tree),
 * initialises and starts the nodes, ticks MinuteTick once a minute, logs the tree, every value change and
 * the nodes' messages, and answers clients on a local port (see ClientConnection) and cloud requests on
 * another (see CloudConnection). Stop stops the nodes and saves their settings to StateFile.
 */
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using BOSCommon.Helpers;
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Node.Common;
using BOSCommon.Server.Project.Common;

namespace BOSServer
{
    public partial class BOSServerMain : IBOSServer
    {
        private readonly object mLogLock = new object();
        private ServerConfiguration mConfiguration;
        private string mBaseFolder;
        private Timer mMinuteTimer;
        private DateTime mLastTick = DateTime.Now;
        private TcpListener mClientListener;
        private CloudConnection mCloudConnection;
        private ConfigurationEndpoint mConfigurationEndpoint;
        private CancellationTokenSource mDiscovery;
        private readonly List<Assembly> mPlugins = new List<Assembly>();

        public NodeHost MainNode { get; private set; }
        public string ConfigurationFile { get; }
        public string BuildingFilePath { get; private set; }

        public BOSServerMain()
            : this(Environment.GetEnvironmentVariable("BOS_SERVER_CONFIG") ??
                   Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BOSServer.json"))
        {
        }

        public BOSServerMain(string configurationFile)
        {
            ConfigurationFile = Path.GetFullPath(configurationFile);
        }

        public void Start()
        {
            mBaseFolder = Path.GetDirectoryName(ConfigurationFile);
            mConfiguration = ServerConfiguration.Load(ConfigurationFile);
            BuildingFilePath = FullPath(mConfiguration.DataFolder ?? "data");
            Directory.CreateDirectory(BuildingFilePath);
            Log($"Server starting with {ConfigurationFile}");
            if (mConfiguration.WebsiteUrl != null) BOSUrls.WebsiteUrl = mConfiguration.WebsiteUrl;
            StartSystem();

            LoadPlugins(FullPath(mConfiguration.PluginFolder ?? "plugins"));
            var stateFile = mConfiguration.StateFile == null ? null : FullPath(mConfiguration.StateFile);
            var tree = stateFile != null && File.Exists(stateFile) ? TreeFile.Load(stateFile) : mConfiguration.Tree;
            if (tree == null) throw new InvalidDataException("The configuration has no Tree.");

            MainNode = new NodeHost(tree.Name, CreateNode(tree), this);
            if (tree.Id != null) MainNode.ID = tree.Id;
            AddSubnodes(MainNode, tree);
            MainNode.ValueChanged += (host, name, value) => Monitor(host, name, value);
            MainNode.Init();
            InitSystemNodes();
            MainNode.Start();
            Log("Node tree:" + Environment.NewLine + TreeText());
            (MainNode.NodeObject as IBuilding)?.SetStarted();

            mMinuteTimer = new Timer(_ => Tick(), null, TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1));
            if (mConfiguration.ClientPort > 0)
            {
                mClientListener = new TcpListener(IPAddress.Loopback, mConfiguration.ClientPort);
                mClientListener.Start();
                _ = AcceptClientsAsync(mClientListener);
                Log($"Clients: 127.0.0.1:{mConfiguration.ClientPort}");
            }
            if (mConfiguration.CloudPort > 0)
            {
                mCloudConnection = new CloudConnection(this, mConfiguration.CloudPort);
                Log($"Cloud link: http://127.0.0.1:{mConfiguration.CloudPort}/");
            }
            if (mConfiguration.ConfigPort > 0)
            {
                mConfigurationEndpoint = new ConfigurationEndpoint(this, mConfiguration.ConfigPort);
                Log($"Configuration: http://<this machine>:{mConfiguration.ConfigPort}/config/");
            }
            if (mConfiguration.DiscoveryPort > 0)
            {
                mDiscovery = new CancellationTokenSource();
                _ = BOSCommon.Protocol.ServerDiscovery.AnswerAsync(Environment.MachineName, mDiscovery.Token, mConfiguration.DiscoveryPort);
                Log($"LAN search answered on UDP port {mConfiguration.DiscoveryPort}");
            }
            Log("Server started.");
        }

        public void Stop()
        {
            mClientListener?.Stop();
            mCloudConnection?.Stop();
            mConfigurationEndpoint?.Stop();
            mDiscovery?.Cancel();
            mMinuteTimer?.Dispose();
            if (MainNode == null) return;
            MainNode.Stop();
            SaveSettings(MainNode);
            Log("Server stopped.");
        }

        private void Tick()
        {
            try
            {
                var now = DateTime.Now;
                if (now < mLastTick) MainNode.ClockSentBackInTime(now);
                mLastTick = now;
                MainNode.MinuteTick(now);
            }
            catch (Exception exception)
            {
                Log("MinuteTick failed: " + exception.GetBaseException().Message);
            }
        }

        private string FullPath(string path) => Path.GetFullPath(Path.Combine(mBaseFolder, path));

        #region Plug-ins and tree

        private void LoadPlugins(string folder)
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                var file = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            if (!Directory.Exists(folder)) return;
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            foreach (var file in Directory.GetFiles(folder, "*.dll"))
            {
                if (loaded.Contains(Path.GetFileNameWithoutExtension(file))) continue;
                try
                {
                    mPlugins.Add(Assembly.LoadFrom(file));
                }
                catch (BadImageFormatException)
                {
                    // native library beside the plug-ins
                }
            }
            Log($"Plug-ins loaded from {folder}: {mPlugins.Count} assemblies");
        }

        /// <summary>Finds a node type by "Namespace.Type, Assembly" (or just "Namespace.Type") among the loaded assemblies.</summary>
        public Type FindType(string typeName)
        {
            var type = Type.GetType(typeName);
            if (type != null) return type;
            var name = typeName.Split(',')[0].Trim();
            return mPlugins.Concat(AppDomain.CurrentDomain.GetAssemblies()).Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                   ?? throw new TypeLoadException($"Node type {typeName} is in no loaded plug-in.");
        }

        private NodeBase CreateNode(TreeNode node)
        {
            var nodeObject = (NodeBase)Activator.CreateInstance(FindType(node.Type));
            if (node.Settings != null) TreeFile.ApplySettings(nodeObject, node.Settings);
            return nodeObject;
        }

        private void AddSubnodes(NodeHost host, TreeNode node)
        {
            foreach (var entry in node.ValueSettings ?? new Dictionary<string, NodeValueSettings>()) host.ValueSettings[entry.Key] = entry.Value;
            foreach (var child in node.Nodes ?? new List<TreeNode>())
            {
                var childHost = host.AddSubnode(child.Name, CreateNode(child));
                if (child.Id != null) childHost.ID = child.Id;
                AddSubnodes(childHost, child);
            }
        }

        /// <summary>The tree with each node's type, settings and values, one node a line.</summary>
        public string TreeText()
        {
            var text = new StringBuilder();
            foreach (var host in MainNode.ToList())
            {
                text.Append(new string(' ', host.Depth * 2)).Append(host.Name).Append(" (").Append(host.NodeObject.GetType().Name).Append(')');
                var values = host.NodeObject.NodeValues.Where(v => !v.Hidden).Select(v => $"{v.Name}={Describe(v.Value)}");
                var settings = host.NodeObject.NodeSettings.Where(s => !s.Hidden && !s.PasswordField).Select(s => $"{s.Name}:{Describe(s.Value)}");
                var all = settings.Concat(values).ToList();
                if (all.Count > 0) text.Append(' ').Append(string.Join(", ", all));
                text.AppendLine();
            }
            return text.ToString();
        }

        internal static string Describe(object value) =>
            value == null ? "null" : value is string s ? s : value is System.Collections.IEnumerable e ? "[" + string.Join(", ", e.Cast<object>()) + "]" : value.ToString();

        #endregion

        #region Clients

        private async Task AcceptClientsAsync(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => new ClientConnection(this, client).Run());
            }
        }

        #endregion

        #region IBOSServer

        public void LogDeviceMessage(MessageType type, string source, string device, string message, Exception exception = null)
        {
            Log($"[{type}] {device}: {message}");
            var entry = new DevicesLog(type, source, device, message);
            AddLogLine(nameof(DevicesLog), entry);
            (MainNode?.NodeObject as IBuilding)?.OnServerMessageSend(source, entry);
        }

        public void Debug(DebugLogSourceType sourceType, string path, string text)
        {
            if (!DebugLog.DebugEnabled) return;
            Log($"[Debug {sourceType}] {path}: {text}");
            AddLogLine(nameof(DebugLog), new DebugLog { SourceType = sourceType, Path = path, Value = text });
        }

        public void SaveSettings(NodeHost host)
        {
            if (mConfiguration?.StateFile == null || MainNode == null) return;
            lock (mLogLock) TreeFile.Save(FullPath(mConfiguration.StateFile), MainNode);
        }

        #endregion

        public void Log(string text)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {text}";
            lock (mLogLock)
            {
                Console.WriteLine(line);
                if (mConfiguration?.LogFile != null) File.AppendAllText(FullPath(mConfiguration.LogFile), line + Environment.NewLine);
            }
        }
    }
}
