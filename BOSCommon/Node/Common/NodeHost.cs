using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using BOSCommon.Interfaces;
using BOSCommon.Log.Common;
using BOSCommon.Node.Attributes;
using BOSCommon.References.Common;
using BOSCommon.Server.Project.Common;

namespace BOSCommon.Node.Common
{
    /// <summary>
    /// Holds one node of the server's tree: its name, its node object, its parent and subnodes. It runs the
    /// node's life cycle (Init, Start, Stop, MinuteTick), reads and sets its values, calls its functions and
    /// tells listeners (the server, references) when a value changes. Paths are the names from the main node
    /// down, joined with '\' (the main node's own path is empty).
    /// </summary>
    public partial class NodeHost
    {
        private readonly List<NodeHost> mNodes = new List<NodeHost>();
        private readonly IBOSServer mServer;
        private bool mInitialised;
        private bool mStarted;

        /// <summary>Creates the main node's host of a tree run by a server.</summary>
        public NodeHost(string name, NodeBase nodeObject, IBOSServer server)
            : this(name, nodeObject, (NodeHost)null)
        {
            mServer = server;
        }

        private NodeHost(string name, NodeBase nodeObject, NodeHost parent)
        {
            Name = name;
            NodeObject = nodeObject;
            Parent = parent;
            nodeObject.Host = this;
        }

        public string Name { get; set; }
        public NodeBase NodeObject { get; private set; }
        public NodeHost Parent { get; private set; }
        public IBOSServer Server => MainNode.mServer;
        public NodeHost MainNode => Parent == null ? this : Parent.MainNode;
        /// <summary>The node's type as "Namespace.Type, Assembly", the form in which configurations and clients name it.</summary>
        public string NodeObjectType => NodeObject.GetType().FullName + ", " + NodeObject.GetType().Assembly.GetName().Name;
        public int Depth => Parent == null ? 0 : Parent.Depth + 1;
        public bool Started => mStarted;

        public string Path => Parent == null ? "" : Parent.Parent == null ? Name : Parent.Path + "\\" + Name;

        /// <summary>Values kept from the last run (see GetSavedValue); the server fills them.</summary>
        public Dictionary<string, object> SavedValues { get; } = new Dictionary<string, object>();

        /// <summary>References that point at this node.</summary>
        public List<ReferenceBase> Usages { get; } = new List<ReferenceBase>();

        /// <summary>Raised on the changed node's host and on the main node's host: (host, value name, value).</summary>
        public event Action<NodeHost, string, object> ValueChanged;

        #region Tree

        public IList<NodeHost> Nodes => mNodes.AsReadOnly();
        public List<NodeHost> GetNodes() => mNodes.ToList();
        public int GetNodeCount() => mNodes.Count;

        /// <summary>This host and all hosts below it, parents before children.</summary>
        public List<NodeHost> ToList()
        {
            var list = new List<NodeHost> { this };
            foreach (var node in mNodes) list.AddRange(node.ToList());
            return list;
        }

        /// <summary>The host at a path below this one ("A\B\C"), or null.</summary>
        public NodeHost GetNode(string path)
        {
            if (path == null) return null;
            if (path.Length == 0) return this;
            var current = this;
            foreach (var name in path.Split('\\', '/'))
            {
                current = current.mNodes.FirstOrDefault(n => n.Name == name);
                if (current == null) return null;
            }
            return current;
        }

        /// <summary>The node object at a path below this host, or null.</summary>
        public NodeBase GetObject(string path) => GetNode(path)?.NodeObject;

        /// <summary>The node objects of the direct subnodes that are of type T.</summary>
        public IEnumerable<T> GetObjects<T>() => mNodes.Select(n => n.NodeObject).OfType<T>().ToList();

        /// <summary>The node objects of all nodes below this one that are of type T.</summary>
        public IEnumerable<T> GetDescendantsNodeObjectsOfType<T>() => ToList().Skip(1).Select(n => n.NodeObject).OfType<T>().ToList();

        public IEnumerable<T> GetSubobjects<T>() => GetDescendantsNodeObjectsOfType<T>();

        /// <summary>The node object of the nearest node above this one that is of the given type, or null.</summary>
        public NodeBase GetParentObject(Type type)
        {
            for (var host = Parent; host != null; host = host.Parent)
                if (type.IsInstanceOfType(host.NodeObject)) return host.NodeObject;
            return null;
        }

        /// <summary>
        /// Adds a node under this one. A name already used here gets a number appended. Under a tree that is
        /// initialised or running, the new node is initialised and started at once (unless start is false).
        /// </summary>
        public NodeHost AddSubnode(string name, NodeBase node) => AddSubnode(name, node, true);

        private NodeHost AddSubnode(string name, NodeBase node, bool start)
        {
            var uniqueName = name;
            for (var i = 1; mNodes.Any(n => n.Name == uniqueName); i++) uniqueName = name + " " + i;
            Send(nameof(AddSubnode), uniqueName, node);
            var host = new NodeHost(uniqueName, node, this);
            mNodes.Add(host);
            if (start && mInitialised) host.Init();
            if (start && mStarted) host.Start();
            return host;
        }

        /// <summary>
        /// Adds a copy of a node (its stored settings) under this one, under the same name, at a position (-1: last).
        /// The copy is initialised once its subnodes are copied (so that it finds them), then takes their media files.
        /// </summary>
        public NodeHost AddSubnodeCopy(NodeHost source, int index = -1)
        {
            var host = AddCopy(source);
            if (mInitialised) host.Init();
            foreach (var media in source.ToList().Where(h => h.MediaFile != null))
                host.GetNode(media.Path.Substring(source.Path.Length).TrimStart('\\'))?.SetMediaFile(new MemoryStream(media.MediaFile));
            if (mStarted) host.Start();
            if (index >= 0) host.Move(Path, index);
            return host;
        }

        /// <summary>Adds a copy of a node and its subnodes under this one, neither initialised nor started.</summary>
        private NodeHost AddCopy(NodeHost source)
        {
            var host = AddSubnode(source.Name, CopyOf(source.NodeObject), false);
            foreach (var entry in source.ValueSettings) host.ValueSettings[entry.Key] = entry.Value;
            foreach (var child in source.mNodes) host.AddCopy(child);
            return host;
        }

        /// <summary>
        /// Merges a node of another tree (of this node's kind) into this one: a subnode of the same name and type takes
        /// the other's subnodes the same way, the others are added as copies. Returns this node.
        /// </summary>
        public NodeHost ImportNode(NodeHost source)
        {
            foreach (var child in source.mNodes.ToList())
            {
                var existing = mNodes.FirstOrDefault(n => n.Name == child.Name);
                if (existing != null && existing.NodeObject.GetType() == child.NodeObject.GetType())
                    existing.ImportNode(child);
                else
                    AddSubnodeCopy(child);
            }
            return this;
        }

        /// <summary>
        /// Puts a copy of a node of another tree in this node's place, under this node's name; returns the copy's host.
        /// The main node keeps its place and takes the other's subnodes instead.
        /// </summary>
        public NodeHost ReplaceNode(NodeHost source)
        {
            if (Parent == null)
            {
                ClearNodes();
                foreach (var child in source.mNodes.ToList()) AddSubnodeCopy(child);
                return this;
            }
            var parent = Parent;
            var index = parent.mNodes.IndexOf(this);
            var name = Name;
            Remove();
            var copy = parent.AddSubnodeCopy(source, index);
            if (copy.Name != name) copy.Rename(name);
            return copy;
        }

        public void ClearNodes()
        {
            foreach (var node in mNodes.ToList()) node.Remove();
        }

        /// <summary>Stops this node and removes it from its parent (on the server with its media files); false for the main node.</summary>
        public bool Remove()
        {
            if (Parent == null) return false;
            Send(nameof(Remove));
            Stop();
            foreach (var usage in ToList().SelectMany(host => host.Usages).ToList()) usage.TargetRemoved();
            if (Config == null) foreach (var media in ToList().Select(host => host.NodeObject).OfType<IMediaFile>()) media.DeleteDataFile();
            return Parent.mNodes.Remove(this);
        }

        /// <summary>Moves this node under the node at a path (from the main node), to a position among its subnodes.</summary>
        public bool Move(string parentPath, int index)
        {
            Send(nameof(Move), parentPath, index);
            var target = MainNode.GetNode(parentPath) ?? Parent;
            Parent.mNodes.Remove(this);
            target.mNodes.Insert(Math.Max(0, Math.Min(index, target.mNodes.Count)), this);
            Parent = target;
            return true;
        }

        public void RenameNode(string newName)
        {
            var oldPaths = ToList().Select(host => new { host, path = host.Path }).ToList();
            Name = newName;
            foreach (var old in oldPaths)
                foreach (var usage in old.host.Usages.Where(u => u.ObjectName == old.path).ToList()) usage.TargetRenamed(old.host.Path);
            NodeObject.Rename();
        }

        private static NodeBase CopyOf(NodeBase node)
        {
            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, node);
                stream.Position = 0;
                return (NodeBase)formatter.Deserialize(stream);
            }
        }

        #endregion

        #region Life cycle

        /// <summary>Initialises this node (HostInit, OnInit), then its subnodes.</summary>
        public void Init()
        {
            NodeObject.Host = this;
            mInitialised = true;
            NodeObject.HostInit();
            NodeObject.CallInit();
            foreach (var node in mNodes.ToList()) node.Init();
        }

        /// <summary>Starts this node, the host objects in its settings, then its subnodes.</summary>
        public void Start()
        {
            if (mStarted) return;
            mStarted = true;
            foreach (var hostObject in SettingsStore.HostObjectsOf(NodeObject)) hostObject.CallStart();
            NodeObject.CallStart();
            foreach (var node in mNodes.ToList()) node.Start();
        }

        /// <summary>Stops the subnodes, then this node and the host objects in its settings.</summary>
        public void Stop()
        {
            if (!mStarted) return;
            foreach (var node in mNodes.ToList()) node.Stop();
            NodeObject.CallStop();
            foreach (var hostObject in SettingsStore.HostObjectsOf(NodeObject)) hostObject.CallStop();
            mStarted = false;
        }

        public void NodeStart() => Start();
        public void NodeStop() => Stop();

        /// <summary>Stops, initialises and starts this node and its subnodes again.</summary>
        public Task RestartAsync()
        {
            return Task.Run(() =>
            {
                Stop();
                Init();
                Start();
            });
        }

        public void MinuteTick(DateTime time)
        {
            NodeObject.MinuteTick(time);
            foreach (var node in mNodes.ToList()) node.MinuteTick(time);
        }

        public void ClockSentBackInTime(DateTime time)
        {
            NodeObject.ClockSentBackInTime(time);
            foreach (var node in mNodes.ToList()) node.ClockSentBackInTime(time);
        }

        #endregion

        #region Values and functions

        private PropertyInfo Property(string name) => NodeObject.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);

        /// <summary>The current value of a node value or setting, or null when the node has none of that name.</summary>
        public object GetValue(string name)
        {
            if (Link != null) return Send(nameof(GetValue), name);
            var property = Property(name);
            return property?.GetGetMethod() == null ? null : property.GetValue(NodeObject, null);
        }

        /// <summary>
        /// Sets a node value as a client or a reference does. Only [NodeValue] properties that are not read-only
        /// can be set; the value is converted to the property's type. Returns false when the value can't be set.
        /// </summary>
        public bool SetValue(string name, object value)
        {
            if (Link != null) return Send(nameof(SetValue), name, value) is true;
            var property = Property(name);
            var attribute = property?.GetCustomAttribute<NodeValueAttribute>(true);
            if (attribute == null || attribute.ReadOnly || property.GetSetMethod() == null) return false;
            property.SetValue(NodeObject, SettingsStore.ConvertValue(value, property.PropertyType), null);
            return true;
        }

        /// <summary>Calls a node function; arguments are converted to the parameter types.</summary>
        public object CallFunction(string name, params object[] parameters)
        {
            parameters = parameters ?? new object[0];
            if (Link != null) return Send(nameof(CallFunction), name, parameters);
            var method = NodeObject.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == name).OrderByDescending(m => m.IsDefined(typeof(NodeFunctionAttribute), true))
                .FirstOrDefault(m => m.GetParameters().Length == parameters.Length);
            if (method == null) throw new MissingMethodException(NodeObject.GetType().Name, name);
            var types = method.GetParameters();
            var arguments = parameters.Select((p, i) => SettingsStore.ConvertValue(p, types[i].ParameterType)).ToArray();
            return method.Invoke(NodeObject, arguments);
        }

        /// <summary>A value of this node with its display settings (unit, texts, image...).</summary>
        public NodeValueData GetValueData(string valueName) => new NodeValueList(this).Values.FirstOrDefault(v => v.Name == valueName);

        /// <summary>The current value of a setting of this node, or null.</summary>
        public object GetSetting(string name) => NodeObject.NodeSettings.FirstOrDefault(s => s.Name == name)?.Value;

        /// <summary>
        /// Sets a setting of this node (converted to its type), announces it, and stores the settings if asked.
        /// Returns the value the node now holds (on a configuration copy: the value the server holds).
        /// </summary>
        public object SetSetting(string name, object value, bool save = false)
        {
            var setting = NodeObject.NodeSettings.FirstOrDefault(s => s.Name == name)
                          ?? throw new ArgumentException($"{NodeObject.GetType().Name} has no setting {name}.", nameof(name));
            if (Link != null) value = Send(nameof(SetSetting), name, value, true);
            setting.SetValue(value);
            PropertyChanged(name, setting.Value);
            if (save) SaveSettings();
            return setting.Value;
        }

        public NodeFunctionParameter[] GetFunctionParameters(string functionName) =>
            NodeObject.NodeFunctions.FirstOrDefault(f => f.Name == functionName)?.Parameters;

        /// <summary>Announces a changed value to the listeners of this node and of the main node.</summary>
        public void PropertyChanged(string name, object value)
        {
            ValueChanged?.Invoke(this, name, value);
            if (Parent != null) MainNode.ValueChanged?.Invoke(this, name, value);
        }

        /// <summary>Announces a value's current value (read from the node).</summary>
        public void ForcePropertyChange(string name) => PropertyChanged(name, GetValue(name));

        /// <summary>Tells the references that point at this node to read it again.</summary>
        public void NotifyUsages()
        {
            foreach (var usage in Usages.ToList()) usage.ReferenceChanged();
        }

        /// <summary>A value kept from the last run, or the default.</summary>
        public object GetSavedValue(string name, object defaultValue) =>
            SavedValues.TryGetValue(name, out var value) && value != null ? value : defaultValue;

        /// <summary>Has the server store the tree's settings now.</summary>
        public void SaveSettings() => Server?.SaveSettings(this);

        #endregion

        #region System nodes, messages, translations

        private NodeHost FindSystemHost(string typeName) =>
            MainNode.ToList().FirstOrDefault(h => h.NodeObject.GetType().Name == typeName);

        public NodeHost UsersHost => FindSystemHost("Users");
        public NodeHost MessagesHost => FindSystemHost("Messaging");
        public NodeHost ThemesHost => FindSystemHost("Themes");
        public NodeHost ImagesHost => FindSystemHost("ImageFolder");
        public NodeHost GeneralHost => FindSystemHost("General");

        /// <summary>The folder of the building's files (media...), from the server.</summary>
        public string BuildingFilePath => Server?.BuildingFilePath;

        private IConfigurationTranslator Translator =>
            MainNode.ToList().Select(h => h.NodeObject).OfType<IConfigurationTranslator>().FirstOrDefault();

        /// <summary>The translation of a configuration text into a language, or the text itself.</summary>
        public string GetTranslation(string text, CultureInfo language)
        {
            var translation = Translator?.GetTranslation(text, language);
            return string.IsNullOrEmpty(translation) ? text : translation;
        }

        public void RegisterTranslationString(string text) => Translator?.RegisterTranslationString(Path, text);

        /// <summary>Writes a message of this node to the server's device log.</summary>
        public void Message(MessageType type, string text) => Server?.LogDeviceMessage(type, NodeObject.GetType().Namespace, Path, text);

        public void Exception(string text, Exception exception = null) =>
            Server?.LogDeviceMessage(MessageType.Exception, NodeObject.GetType().Namespace, Path, exception == null ? text : text + " " + exception.Message, exception);

        #endregion

        public override string ToString() => Path;
    }
}
