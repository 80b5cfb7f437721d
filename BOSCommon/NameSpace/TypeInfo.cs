using System.Reflection;
using BOSCommon.Node.Attributes;
using BOSCommon.Object.Attributes;

namespace BOSCommon.NameSpace
{
    /// <summary>What the configuration program knows of a node type: its NodeInfo, its settings, values and functions.</summary>
    public class NodeTypeInfo
    {
        public NodeTypeInfo(string type, Type nodeType)
        {
            Type = type;
            NodeType = nodeType;
            var info = nodeType?.GetCustomAttribute<NodeInfoAttribute>(false) ?? new NodeInfoAttribute();
            DisplayName = info.DisplayName ?? type.Split(',')[0].Split('.').Last();
            Icon = info.Icon;
            Info = info.Info;
            Parents = info.ParentTypeNames.ToList();
            SystemNode = info.SystemNode;
            FolderNode = info.FolderNode;
            PreventDelete = info.PreventDelete;
            PreventRename = info.PreventRename;
            ConfigPanel = info.ConfigPanel;
            FileTypeFilter = AttributeValue(info, "FileTypeFilter") as string;
            InDevelopment = AttributeValue(info, "InDevelopment") as bool? ?? false;
        }

        /// <summary>"Namespace.Type, Assembly".</summary>
        public string Type { get; }
        public Type NodeType { get; }
        public string DisplayName { get; }
        public string Icon { get; }
        public string Info { get; }
        /// <summary>Full names (without assembly) of the node types this type may be added under.</summary>
        public List<string> Parents { get; }
        public bool SystemNode { get; }
        public bool FolderNode { get; }
        public bool PreventDelete { get; }
        public bool PreventRename { get; }
        public string ConfigPanel { get; }
        /// <summary>The file dialog filter of a file node ("Images|*.png;..."), or null.</summary>
        public string FileTypeFilter { get; }
        public bool InDevelopment { get; }

        /// <summary>A property of an attribute that not every version declares, or null.</summary>
        internal static object AttributeValue(Attribute attribute, string name) => attribute?.GetType().GetProperty(name)?.GetValue(attribute, null);

        private IEnumerable<PropertyInfo> Values =>
            NodeType == null ? Enumerable.Empty<PropertyInfo>() :
            NodeType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.IsDefined(typeof(NodeValueAttribute), true));

        private static bool Compatible(PropertyInfo property, List<string> compatibleTypes) =>
            compatibleTypes == null || compatibleTypes.Count == 0 || compatibleTypes.Contains(property.PropertyType.FullName) ||
            compatibleTypes.Contains(property.PropertyType.Name);

        /// <summary>The functions tasks may call.</summary>
        public List<NodeFunctionInfo> GetTaskFunctions() =>
            NodeType == null ? new List<NodeFunctionInfo>() :
            NodeType.GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.IsDefined(typeof(NodeFunctionAttribute), true))
                .Select(m => new NodeFunctionInfo(m)).Where(f => !f.Hidden).ToList();

        /// <summary>The values of a compatible type that tasks may read.</summary>
        public List<string> GetTaskReadableProperties(List<string> compatibleTypes) =>
            Values.Where(p => Compatible(p, compatibleTypes)).Select(p => p.Name).ToList();

        /// <summary>The values of a compatible type that tasks may set.</summary>
        public List<string> GetTaskWritableProperties(List<string> compatibleTypes) =>
            Values.Where(p => Compatible(p, compatibleTypes) && p.GetSetMethod() != null && !p.GetCustomAttribute<NodeValueAttribute>(true).ReadOnly)
                .Select(p => p.Name).ToList();

        public List<string> GetTaskReadableAndWritableProperties(List<string> compatibleTypes) =>
            GetTaskReadableProperties(compatibleTypes).Intersect(GetTaskWritableProperties(compatibleTypes)).ToList();
    }

    /// <summary>What the configuration program knows of a visualisation control type (its ControlInfo and settings).</summary>
    public class ControlTypeInfo
    {
        public ControlTypeInfo(string type, Type controlType)
        {
            Type = type;
            ControlType = controlType;
            var info = controlType?.GetCustomAttributes(false).OfType<Attribute>().FirstOrDefault(a => a.GetType().Name.StartsWith("ControlInfo"));
            DisplayName = NodeTypeInfo.AttributeValue(info, "DisplayName") as string ?? type.Split(',')[0].Split('.').Last();
            Icon = NodeTypeInfo.AttributeValue(info, "Icon") as string;
            InDevelopment = NodeTypeInfo.AttributeValue(info, "InDevelopment") as bool? ?? false;
            HasTemplates = NodeTypeInfo.AttributeValue(info, "HasTemplates") as bool? ?? false;
            NodeSettings = controlType == null ? new List<SettingInfoInfo>() :
                controlType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .Select(p => new { Property = p, Attribute = p.GetCustomAttribute<SettingInfoAttribute>(true) })
                    .Where(p => p.Attribute != null).Select(p => new SettingInfoInfo(p.Property.Name, p.Attribute, p.Property)).ToList();
        }

        public string Type { get; }
        public Type ControlType { get; }
        public string DisplayName { get; }
        public string Icon { get; }
        public bool InDevelopment { get; }
        public bool HasTemplates { get; }
        public List<SettingInfoInfo> NodeSettings { get; }

        public override string ToString() => DisplayName;
    }

    /// <summary>A node function offered to a control (what a function reference calls).</summary>
    public class FunctionControlTypeInfo : ControlTypeInfo
    {
        public FunctionControlTypeInfo(string type, Type controlType, string functionName) : base(type, controlType)
        {
            FunctionName = functionName;
        }

        public string FunctionName { get; }
    }

    /// <summary>A node value offered to a control (what a value reference reads).</summary>
    public class ValueControlTypeInfo : ControlTypeInfo
    {
        public ValueControlTypeInfo(string type, Type controlType, string valueName) : base(type, controlType)
        {
            ValueName = valueName;
        }

        public string ValueName { get; }
    }
}
