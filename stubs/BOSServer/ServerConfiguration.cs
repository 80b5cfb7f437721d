/*
 * The stand-in server's configuration file (JSON) and its node tree: each node has a name, a type
 * ("Namespace.Type, Assembly"), its settings by name, and its subnodes. The same tree format is
 * written to StateFile when the nodes store their settings.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using BOSCommon.Node.Common;

namespace BOSServer
{
    public class ServerConfiguration
    {
        public string PluginFolder { get; set; }
        public string DataFolder { get; set; }
        public string LogFile { get; set; }
        public string StateFile { get; set; }
        public int ClientPort { get; set; }
        public TreeNode Tree { get; set; }

        public static ServerConfiguration Load(string file) =>
            JsonSerializer.Deserialize<ServerConfiguration>(File.ReadAllText(file), TreeFile.Options);
    }

    public class TreeNode
    {
        public string Name { get; set; }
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
            var settings = new Dictionary<string, object>();
            foreach (var setting in SettingsStore.StoredSettings(type))
            {
                var value = setting.Key.GetValue(host.NodeObject, null);
                if (value is string || value is bool || value is Enum) settings[setting.Key.Name] = value.ToString();
                else if (value is IConvertible convertible && !(value is DateTime)) settings[setting.Key.Name] = convertible.ToString(System.Globalization.CultureInfo.InvariantCulture);
                else if (value is System.Globalization.CultureInfo culture) settings[setting.Key.Name] = culture.Name;
            }
            return new TreeNode
            {
                Name = host.Name,
                Type = type.FullName + ", " + type.Assembly.GetName().Name,
                Settings = settings.Count > 0 ? settings : null,
                Nodes = host.Nodes.Count > 0 ? host.Nodes.Select(ToTreeNode).ToList() : null,
            };
        }
    }
}
