using System.Reflection;
using BOSCommon.Helpers.Namespace;
using BOSCommon.Node.Attributes;
using BOSCommon.Object.Attributes;

namespace BOSCommon.NameSpace
{
    /// <summary>What the configuration program asks of a node type beyond the catalogue: how it may be edited, what tasks may use.</summary>
    public partial class NodeTypeInfo
    {
        private NodeInfoAttribute Attribute => mType?.GetCustomAttribute<NodeInfoAttribute>(false) ?? new NodeInfoAttribute();

        /// <summary>The node type itself (null for a type no loaded assembly holds).</summary>
        public Type NodeType => mType;
        public bool SystemNode => Attribute.SystemNode;
        public bool FolderNode => Attribute.FolderNode;
        public bool PreventDelete => Attribute.PreventDelete;
        public bool PreventRename => Attribute.PreventRename;
        /// <summary>The type's own configuration panel, below the program's BOSConfig.Editors namespace.</summary>
        public string ConfigPanel => Attribute.ConfigPanel;
        /// <summary>The type is shown only in development mode (an InDevelopment flag of its NodeInfo, when that has one).</summary>
        public bool InDevelopment => AttributeFlag(Attribute, "InDevelopment");

        internal static bool AttributeFlag(Attribute attribute, string name) =>
            attribute?.GetType().GetProperty(name)?.GetValue(attribute, null) as bool? ?? false;

        private IEnumerable<PropertyInfo> Values =>
            mType == null ? Enumerable.Empty<PropertyInfo>() :
            mType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.IsDefined(typeof(NodeValueAttribute), true));

        private static bool Compatible(PropertyInfo property, List<string> compatibleTypes) =>
            compatibleTypes == null || compatibleTypes.Count == 0 || compatibleTypes.Contains(property.PropertyType.FullName) ||
            compatibleTypes.Contains(property.PropertyType.FullName + ", " + property.PropertyType.Assembly.GetName().Name);

        /// <summary>The functions tasks may call.</summary>
        public List<NodeFunctionInfo> GetTaskFunctions() =>
            mType == null ? new List<NodeFunctionInfo>() :
            mType.GetMethods(BindingFlags.Instance | BindingFlags.Public).Where(m => m.IsDefined(typeof(NodeFunctionAttribute), true))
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

    /// <summary>What the configuration program's control grids ask of a control type: its settings.</summary>
    public partial class ControlTypeInfo
    {
        private Type ControlType => NamespaceBrowser.FindType(Type);

        /// <summary>The type is shown only in development mode (an InDevelopment flag of its ControlInfo, when that has one).</summary>
        public bool InDevelopment => NodeTypeInfo.AttributeFlag(ControlType?.GetCustomAttribute<ControlInfoAttribute>(false), "InDevelopment");

        /// <summary>The control's settings (its SettingInfo properties).</summary>
        public List<SettingInfoInfo> NodeSettings =>
            ControlType == null ? new List<SettingInfoInfo>() :
            ControlType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Select(p => new { Property = p, Attribute = p.GetCustomAttribute<SettingInfoAttribute>(true) })
                .Where(p => p.Attribute != null).Select(p => new SettingInfoInfo(p.Property.Name, p.Attribute, p.Property)).ToList();
    }
}
