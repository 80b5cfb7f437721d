/*
 * The stand-in server's configuration file (JSON) and its node tree: each node has a name, a type
 * ("Namespace.Type, Assembly"), its settings by name, how its values are shown, and its subnodes. The same tree format is
 * written to StateFile when the nodes store their settings. A node may give its ID (Id). A setting
 * holding a host object (a trait, a reference...) is written as an object of its own settings; a list
 * of plain serializable items (not host objects) as a JSON array.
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
        /// <summary>Port of the configuration interface on this machine's addresses (see ConfigurationEndpoint); 0: none.</summary>
        public int ConfigPort { get; set; }
        /// <summary>UDP port on which the server answers the programs' LAN search (BOSCommon.Protocol.ServerDiscovery); 0: none.</summary>
        public int DiscoveryPort { get; set; }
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
        /// <summary>How the clients show the node's values (unit, texts, template...), by value name (NodeHost.ValueSettings).</summary>
        public Dictionary<string, NodeValueSettings> ValueSettings { get; set; }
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
            var type = host.NodeObject.GetType();
            var settings = SettingsOf(host.NodeObject);
            return new TreeNode
            {
                Name = host.Name,
                Id = host.ID,
                Type = type.FullName + ", " + type.Assembly.GetName().Name,
                Settings = settings.Count > 0 ? settings : null,
                ValueSettings = host.ValueSettings.Count > 0 ? host.ValueSettings : null,
                Nodes = host.Nodes.Count > 0 ? host.Nodes.Select(ToTreeNode).ToList() : null,
            };
        }

        private static object ToSetting(object value) => JsonSerializer.SerializeToElement(value, value.GetType(), Options);

        private static bool IsPlainList(object value) =>
            value is System.Collections.IList list && !(value is Array) && list.GetType().IsGenericType &&
            list.GetType().GetGenericArguments()[0] is var item && item.IsSerializable && !typeof(HostObject).IsAssignableFrom(item);

        /// <summary>
        /// Sets the settings read from a tree file on a node or host object: an object value goes into the
        /// host object that the setting holds (one is made when it holds none, of the type "$type" names when
        /// given), an array becomes the setting's list (of host objects made the same way, or of plain items),
        /// other values are converted by SettingsStore.
        /// </summary>
        public static void ApplySettings(object owner, Dictionary<string, object> settings)
        {
            var plain = new List<NodeSettingData>();
            foreach (var setting in settings)
            {
                var property = SettingsStore.FindSetting(owner.GetType(), setting.Key);
                if (!(setting.Value is JsonElement element) || property == null ||
                    (element.ValueKind != JsonValueKind.Object && element.ValueKind != JsonValueKind.Array))
                {
                    plain.Add(new NodeSettingData { Name = setting.Key, Value = setting.Value });
                    continue;
                }
                if (element.ValueKind == JsonValueKind.Object && (typeof(HostObject).IsAssignableFrom(property.PropertyType) || property.PropertyType.IsInterface))
                    property.SetValue(owner, HostObjectOf(property.PropertyType, element, property.GetValue(owner, null)), null);
                else if (HostObjectList(property.PropertyType) is Type item)
                {
                    var list = (System.Collections.IList)Activator.CreateInstance(property.PropertyType);
                    foreach (var entry in element.EnumerateArray()) list.Add(HostObjectOf(item, entry, null));
                    property.SetValue(owner, list, null);
                }
                else
                    property.SetValue(owner, element.Deserialize(property.PropertyType, Options), null);
            }
            SettingsStore.Apply(owner, plain);
        }

        /// <summary>The item type of a list setting whose items are host objects (or controls named by an interface), else null.</summary>
        private static Type HostObjectList(Type type) =>
            type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) &&
            (typeof(HostObject).IsAssignableFrom(type.GetGenericArguments()[0]) || type.GetGenericArguments()[0].IsInterface) ? type.GetGenericArguments()[0] : null;

        /// <summary>
        /// A host object from its settings: of the type "$type" names ("Namespace.Type, Assembly"), else of the
        /// setting's type; an existing object of that type takes the settings.
        /// </summary>
        private static object HostObjectOf(Type declared, JsonElement element, object existing)
        {
            var settings = element.Deserialize<Dictionary<string, object>>(Options);
            var type = declared;
            if (settings.TryGetValue("$type", out var typeName))
            {
                type = FindType(typeName.ToString());
                settings.Remove("$type");
            }
            var hostObject = existing != null && (type == declared || existing.GetType() == type) ? existing : Activator.CreateInstance(type);
            ApplySettings(hostObject, settings);
            return hostObject;
        }

        private static Type FindType(string typeName) =>
            Type.GetType(typeName) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName.Split(',')[0].Trim())).FirstOrDefault(t => t != null)
            ?? throw new TypeLoadException($"Type {typeName} is in no loaded assembly.");

        /// <summary>A host object's settings, with "$type" when the object is not of the setting's own type.</summary>
        private static Dictionary<string, object> HostObjectSettings(object hostObject, Type declared)
        {
            var settings = SettingsOf(hostObject);
            if (hostObject.GetType() != declared)
                settings["$type"] = hostObject.GetType().FullName + ", " + hostObject.GetType().Assembly.GetName().Name;
            return settings;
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
                else if (value is HostObject) settings[setting.Key.Name] = HostObjectSettings(value, setting.Key.PropertyType);
                else if (value != null && HostObjectList(setting.Key.PropertyType) is Type item)
                    settings[setting.Key.Name] = ((System.Collections.IEnumerable)value).Cast<object>().Select(v => HostObjectSettings(v, item)).ToList();
                else if (IsPlainList(value)) settings[setting.Key.Name] = ToSetting(value);
            }
            return settings;
        }
    }
}
