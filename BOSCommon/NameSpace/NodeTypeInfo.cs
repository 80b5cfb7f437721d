using System.Reflection;
using BOSCommon.Node.Attributes;

namespace BOSCommon.NameSpace
{
    /// <summary>A node type as the namespace browser lists it: its name "Namespace.Type, Assembly" and its NodeInfo.</summary>
    [Serializable]
    public partial class NodeTypeInfo
    {
        public NodeTypeInfo()
        {
        }

        public NodeTypeInfo(Type type)
        {
            var info = type.GetCustomAttribute<NodeInfoAttribute>(false) ?? new NodeInfoAttribute();
            mType = type;
            Type = type.FullName + ", " + type.Assembly.GetName().Name;
            DisplayName = info.DisplayName ?? type.Name;
            Icon = info.Icon;
            Info = info.Info;
            FileTypeFilter = info.FileTypeFilter;
            Parents = NamespaceNames.List(info.Parents);
            Controls = NamespaceNames.List(info.Controls);
        }

        [NonSerialized] private readonly Type mType;

        /// <summary>The visualisation controls ("Namespace.Type, Assembly") that show a node of this type.</summary>
        public List<string> Controls { get; set; } = new List<string>();

        public string Type { get; set; }
        public string DisplayName { get; set; }
        public string Icon { get; set; }
        public string Info { get; set; }
        public string FileTypeFilter { get; set; }

        /// <summary>The node types ("Namespace.Type, Assembly") this type may be added under, the first one first.</summary>
        public List<string> Parents { get; set; } = new List<string>();

        /// <summary>Where the clients load the type's icon.</summary>
        public string IconPath => string.IsNullOrEmpty(Icon) ? string.Empty : "images/Icons/" + Icon;

        public override string ToString() => DisplayName;
    }

    /// <summary>A visualisation control type (one marked with ControlInfo).</summary>
    [Serializable]
    public partial class ControlTypeInfo
    {
        public ControlTypeInfo()
        {
        }

        /// <summary>A copy of another control type's description.</summary>
        public ControlTypeInfo(ControlTypeInfo control)
        {
            Type = control.Type;
            DisplayName = control.DisplayName;
            Icon = control.Icon;
            Info = control.Info;
            HasTemplates = control.HasTemplates;
            Parents = control.Parents;
        }

        public string Type { get; set; }
        public string DisplayName { get; set; }
        public string Icon { get; set; }
        public string Info { get; set; }
        /// <summary>The control's look can be kept as templates (the tree's Templates node holds them).</summary>
        public bool HasTemplates { get; set; }
        public List<string> Parents { get; set; } = new List<string>();

        public override string ToString() => DisplayName;
    }

    internal static class NamespaceNames
    {
        /// <summary>"Namespace.Type,Assembly" written the one way ("Namespace.Type, Assembly").</summary>
        public static string Normalize(string typeName) =>
            string.Join(", ", (typeName ?? "").Split(',').Select(p => p.Trim()).Where(p => p.Length > 0));

        /// <summary>The type names of a "Type, Assembly; Type, Assembly" list.</summary>
        public static List<string> List(string typeNames) =>
            (typeNames ?? "").Split(';').Select(Normalize).Where(p => p.Length > 0).ToList();
    }
}
