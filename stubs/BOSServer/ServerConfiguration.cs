/*
 * The stand-in server's configuration file (JSON) and its node tree: each node has a name, a type
 * ("Namespace.Type, Assembly"), its settings by name, and its subnodes. The same tree format is
 * written to StateFile when the nodes store their settings. A node may give its ID (Id), and a setting
 * that holds a host object (a trait, a reference) is given as a JSON object of that object's settings.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;

namespace BOSServer
{
    public class ServerConfiguration
    {
        public string PluginFolder { get; set; }
        public string DataFolder { get; set; }
        public string LogFile { get; set; }
        public string StateFile { get; set; }
        public int ClientPort { get; set; }
        /// <summary>Port of the cloud link stand-in on 127.0.0.1 (see CloudConnection); 0: none.</summary>
        public int CloudPort { get; set; }
        /// <summary>Address of the maker's web site (BOSUrls.WebsiteUrl), where the bridges post: a setting pointed at this machine.</summary>
        public string WebsiteUrl { get; set; }
        public TreeNode Tree { get; set; }

        public static ServerConfiguration Load(string file) =>
            JsonSerializer.Deserialize<ServerConfiguration>(File.ReadAllText(file), TreeFile.Options);
    }

    public class TreeNode
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public string Type { get; set; }
        public Dictionary<string, object> Settings { get; set; }
        public List<TreeNode> Nodes { get; set; }
    }

    public static class TreeFile
    {
        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            WriteIndented = true,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        };

        public static TreeNode Load(string file) => JsonSerializer.Deserialize<TreeNode>(File.ReadAllText(file), Options);

        public static void Save(string file, NodeHost mainNode) =>
            File.WriteAllText(file, JsonSerializer.Serialize(ToTreeNode(mainNode), Options));

        /// <summary>
        /// A node with its stored settings. Settings whose value is text, a number, a flag, an enum or a
        /// culture are written; others (references, lists, objects) keep the values their node gives them.
        /// </summary>
        public static TreeNode ToTreeNode(NodeHost host)
        {
            var type = host.NodeObjectType;
            var settings = SettingsOf(host.NodeObject);
            return new TreeNode
            {
                Name = host.Name,
                Id = host.ID,
                Type = type.FullName + ", " + type.Assembly.GetName().Name,
                Settings = settings.Count > 0 ? settings : null,
                Nodes = host.Nodes.Count > 0 ? host.Nodes.Select(ToTreeNode).ToList() : null,
            };
        }

        /// <summary>The stored settings of a node or host object that have a value; host objects as their own settings.</summary>
        private static Dictionary<string, object> SettingsOf(object owner)
        {
            var settings = new Dictionary<string, object>();
            foreach (var setting in SettingsStore.StoredSettings(owner.GetType()))
            {
                var value = setting.Key.GetValue(owner, null);
                if (value is string || value is bool || value is Enum) settings[setting.Key.Name] = value.ToString();
                else if (value is IConvertible convertible && !(value is DateTime)) settings[setting.Key.Name] = convertible.ToString(System.Globalization.CultureInfo.InvariantCulture);
                else if (value is System.Globalization.CultureInfo culture) settings[setting.Key.Name] = culture.Name;
                else if (value is HostObject hostObject && SettingsOf(hostObject) is var inner && inner.Count > 0) settings[setting.Key.Name] = inner;
            }
            return settings;
        }

        /// <summary>
        /// Applies settings read from the tree file: a JSON object given for a setting that holds a host object
        /// sets that object's own settings (the object the node made, or a new one); the others are converted
        /// to the settings' types by the settings store.
        /// </summary>
        public static void ApplySettings(object owner, Dictionary<string, object> settings)
        {
            var plain = new List<NodeSettingData>();
            foreach (var entry in settings)
            {
                var property = entry.Value is JsonElement element && element.ValueKind == JsonValueKind.Object
                    ? SettingsStore.FindSetting(owner.GetType(), entry.Key) : null;
                if (property == null || !typeof(HostObject).IsAssignableFrom(property.PropertyType))
                {
                    plain.Add(new NodeSettingData { Name = entry.Key, Value = entry.Value });
                    continue;
                }
                var hostObject = property.GetValue(owner, null) ?? Activator.CreateInstance(property.PropertyType);
                ApplySettings(hostObject, JsonSerializer.Deserialize<Dictionary<string, object>>(((JsonElement)entry.Value).GetRawText()));
                property.SetValue(owner, hostObject, null);
            }
            SettingsStore.Apply(owner, plain);
        }
    }
}
