using System.Reflection;
using System.Runtime.Serialization;
using BOSCommon.Config.Helpers;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Interfaces;
using BOSCommon.NameSpace;
using BOSCommon.Node.Attributes;
using BOSCommon.References.Common;
using BOSCommon.Services.Params;
using DrawingImage = System.Drawing.Image;

namespace BOSCommon.Node.Common
{
    /// <summary>
    /// The configuration program's side of a node: a copy of the server's tree whose hosts know the
    /// configuration panel (Config) that holds it. Changes made on such a copy are made here and handed to the
    /// panel's server link (IConfigLink), which has the server make the same change on its tree. The tree is
    /// serializable (clipboard, exports): name, ID, node object, per-value settings, media data and subnodes.
    /// </summary>
    [Serializable]
    public partial class NodeHost : ISerializable
    {
        [NonSerialized] private IConfig mConfig;

        /// <summary>The configuration panel holding this (client) copy of the tree (set on its top node); null on the server.</summary>
        public IConfig Config
        {
            get => mConfig ?? Parent?.Config;
            set => mConfig = value;
        }

        /// <summary>Display settings of the node's values (template, image, unit...) by value name.</summary>
        public Dictionary<string, NodeValueSettings> ValueSettings { get; private set; } = new Dictionary<string, NodeValueSettings>();

        /// <summary>The data of a media file node (image, sound) once downloaded or set.</summary>
        public byte[] MediaFile { get; set; }

        /// <summary>References of this node's settings whose object can't be found.</summary>
        public List<ReferenceBase> ReferencesInError =>
            SettingsStore.HostObjectsOf(NodeObject).OfType<ReferenceBase>().Where(r => !r.IsEmpty() && MainNode.GetNode(r.ObjectName) == null).ToList();

        private IConfigLink Link => Config as IConfigLink;

        #region Serialization

        protected NodeHost(SerializationInfo info, StreamingContext context)
        {
            Name = info.GetString("Name");
            mID = info.GetString("ID");
            NodeObject = (NodeBase)info.GetValue("NodeObject", typeof(NodeBase));
            ValueSettings = (Dictionary<string, NodeValueSettings>)info.GetValue("ValueSettings", typeof(Dictionary<string, NodeValueSettings>));
            MediaFile = (byte[])info.GetValue("MediaFile", typeof(byte[]));
            mSerializedNodes = (NodeHost[])info.GetValue("Nodes", typeof(NodeHost[]));
        }

        /// <summary>The subnodes read by the deserialization constructor: complete only once the whole tree is read.</summary>
        [NonSerialized] private NodeHost[] mSerializedNodes;

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", Name);
            info.AddValue("ID", ID);
            info.AddValue("NodeObject", NodeObject, typeof(NodeBase));
            info.AddValue("ValueSettings", ValueSettings);
            info.AddValue("MediaFile", MediaFile);
            info.AddValue("Nodes", mNodes.ToArray());
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            NodeObject.Host = this;
            mNodes.AddRange(mSerializedNodes ?? new NodeHost[0]);
            mSerializedNodes = null;
            foreach (var node in mNodes) node.Parent = this;
        }

        #endregion

        #region Client copy

        /// <summary>Calls a node function without blocking (on a configuration copy: on the server).</summary>
        public Task<object> CallFunctionAsync(string name, CancellationToken token, params object[] parameters) =>
            Task.Run(() => CallFunction(name, parameters), token);

        /// <summary>This node and all nodes below it.</summary>
        public List<NodeHost> GetSubnodes() => ToList();

        /// <summary>Makes this host (a copy from the server, the clipboard or a file) the configuration panel's: its subnodes follow.</summary>
        public void Init(IConfig config)
        {
            mConfig = config;
            NodeObject.Host = this;
            foreach (var node in mNodes)
            {
                node.Parent = this;
                node.Init(config);
            }
            // The settings' references find their nodes in this copy (they show the node, or that it is missing).
            foreach (var reference in SettingsStore.HostObjectsOf(NodeObject).OfType<ReferenceBase>().ToList()) reference.Init(this, NodeObject);
        }

        /// <summary>Places a copy below a node of the panel's tree (its path then names its place there), without adding it.</summary>
        public void InitConfig(NodeHost parent)
        {
            Parent = parent;
            Init(parent.Config);
            mConfig = null;
        }

        /// <summary>Has the server make the change this host just made, with the host's path; returns the server's answer.</summary>
        private object Send(string member, params object[] arguments) => Link?.Call(Path, member, arguments);

        public void SetName(string name) => Name = name;

        /// <summary>Renames the node; false when a sibling already has the name.</summary>
        public bool Rename(string newName)
        {
            if (Parent != null && Parent.mNodes.Any(n => n != this && n.Name == newName)) return false;
            Send(nameof(Rename), newName);
            RenameNode(newName);
            return true;
        }

        public int GetIndexOf(NodeHost node) => mNodes.IndexOf(node);

        /// <summary>The nearest node above this one whose node object is of the given type, or null.</summary>
        public NodeHost GetParentNode(Type type)
        {
            for (var host = Parent; host != null; host = host.Parent)
                if (type.IsInstanceOfType(host.NodeObject)) return host;
            return null;
        }

        /// <summary>Adds a node below this one at a path of names, creating nothing on the way: the last name is the new node's.</summary>
        public NodeHost InsertNodeObject(string path, NodeBase node)
        {
            var names = path.Split('\\');
            var parent = GetNode(string.Join("\\", names.Take(names.Length - 1))) ?? this;
            return parent.AddSubnode(names.Last(), node);
        }

        #endregion

        #region Values

        /// <summary>The display settings of a value; a new, empty one when it has none yet.</summary>
        public NodeValueSettings GetValueSettings(string valueName)
        {
            if (!ValueSettings.TryGetValue(valueName, out var settings))
                ValueSettings[valueName] = settings = new NodeValueSettings();
            return settings;
        }

        /// <summary>Sets one display setting of a value (Template, Image, Unit, Reset...).</summary>
        public void SetValueSetting(string valueName, string setting, object value)
        {
            var settings = GetValueSettings(valueName);
            if (setting == "Reset")
            {
                if (Equals(value, true)) ValueSettings.Remove(valueName);
            }
            else
            {
                var property = typeof(NodeValueSettings).GetProperty(setting)
                               ?? throw new ArgumentException("Values have no setting " + setting, nameof(setting));
                property.SetValue(settings, SettingsStore.ConvertValue(value, property.PropertyType), null);
            }
            Send(nameof(SetValueSetting), valueName, setting, value);
            SaveSettings();
        }

        /// <summary>Sets the unit, texts, decimals and range of a value.</summary>
        public void SetValueUnits(string valueName, SetValueUnitsParams units)
        {
            var settings = GetValueSettings(valueName);
            settings.Unit = units.Unit;
            settings.TextTrue = units.TextTrue;
            settings.TextFalse = units.TextFalse;
            settings.DecimalPlaces = units.DecimalPlaces;
            settings.Descriptions = units.Descriptions;
            settings.MaxValue = units.MaxValue;
            settings.MinValue = units.MinValue;
            Send(nameof(SetValueUnits), valueName, units);
            SaveSettings();
        }

        /// <summary>This node's values with their display settings.</summary>
        public List<NodeValueList> GetNodeValues() => new List<NodeValueList> { new NodeValueList(this) };

        /// <summary>The values of this node and of every node below it that has values.</summary>
        public List<NodeValueList> GetSubnodeListWithValues() =>
            ToList().Where(h => h.NodeObject.NodeValues.Count > 0).Select(h => new NodeValueList(h)).ToList();

        #endregion

        #region Media and icons

        private IMediaFile MediaNode => NodeObject as IMediaFile;

        /// <summary>Stores the data of a media file node (sent to the server by the configuration panel).</summary>
        public void SetMediaFile(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                MediaFile = memory.ToArray();
            }
            if (Config != null)
                Config.SetDataFile(Path, new MemoryStream(MediaFile), Name).Wait();
            else
                MediaNode?.SetDataFile(new MemoryStream(MediaFile));
        }

        /// <summary>Stores media data sent by a configuration program (on the server: into the node's file).</summary>
        public void SetMediaData(byte[] data) => SetMediaFile(new MemoryStream(data));

        /// <summary>Keeps media data in this copy only (a configuration being opened from a backup, sent later with it).</summary>
        public void SetMediaUploadFile(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                MediaFile = memory.ToArray();
            }
        }

        /// <summary>The data of a media file node: what this copy holds, else the node's file.</summary>
        public Stream GetMediaFile()
        {
            if (MediaFile == null && MediaNode != null && Config == null) return MediaNode.GetDataFile();
            if (MediaFile == null && Link != null) MediaFile = Link.Call(Path, nameof(GetMediaData)) as byte[];
            return MediaFile == null ? null : new MemoryStream(MediaFile);
        }

        /// <summary>The file data of a media node on the server (what GetMediaFile asks the server for).</summary>
        public byte[] GetMediaData()
        {
            using (var stream = MediaNode?.GetDataFile())
            {
                if (stream == null) return null;
                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }

        /// <summary>Fetches the data of every media file node at or below the path (for a copy that leaves the server).</summary>
        public void DownloadMediaFile(string path)
        {
            var start = path == Path ? this : MainNode.GetNode(path) ?? this;
            foreach (var host in start.ToList().Where(h => h.NodeObject is IMediaFile && h.MediaFile == null))
            {
                var data = host.GetMediaFile();
                data?.Dispose();
            }
        }

        /// <summary>The media files folder node of the tree (the Media system node), or null.</summary>
        public NodeHost FilesHost => FindSystemHost("Media");

        /// <summary>The node's icon (its type's icon) at a size.</summary>
        public DrawingImage GetIcon(int size) => Config?.GetIcon(NodeTypeInfo.Icon, size) ?? BitmapGet.GetIcon(NodeTypeInfo.Icon, size);

        /// <summary>The colour of a colour node (its Color setting), or null.</summary>
        public Drawing.Color GetColor() => GetSetting("Color") as Drawing.Color;

        /// <summary>Settings of this node and below whose references point nowhere.</summary>
        public int GetErrorNotificationCount() => ToList().Sum(h => h.ReferencesInError.Count);

        #endregion
    }

    /// <summary>The link of a configuration panel to its server: has the server's node at a path run a NodeHost member.</summary>
    public interface IConfigLink
    {
        object Call(string path, string member, params object[] arguments);
    }

    /// <summary>How the configuration and the clients show one value of a node.</summary>
    [Serializable]
    public class NodeValueSettings
    {
        public string Template { get; set; }
        public string Image { get; set; }
        public string Unit { get; set; }
        public string TextTrue { get; set; }
        public string TextFalse { get; set; }
        public int DecimalPlaces { get; set; } = -1;
        public Dictionary<int, string> Descriptions { get; set; }
        public double? MaxValue { get; set; }
        public double? MinValue { get; set; }
    }

    /// <summary>A node's path with its values and their display settings.</summary>
    public class NodeValueList
    {
        public NodeValueList(NodeHost host)
        {
            Path = host.Path;
            Values = host.NodeObject.NodeValues;
            foreach (var value in Values)
            {
                value.Host = host;
                if (host.ValueSettings.TryGetValue(value.Name, out var settings)) value.Apply(settings);
            }
        }

        public string Path { get; }
        public List<NodeValueData> Values { get; }
    }
}
