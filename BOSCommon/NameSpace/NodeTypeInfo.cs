using System.Reflection;
using BOSCommon.Node.Attributes;

namespace BOSCommon.NameSpace
{
    /// <summary>A node type as the namespace browser lists it: its name "Namespace.Type, Assembly" and its NodeInfo.</summary>
    [Serializable]
    public class NodeTypeInfo
    {
        public NodeTypeInfo()
        {
        }

        public NodeTypeInfo(Type type)
        {
            var info = type.GetCustomAttribute<NodeInfoAttribute>(false) ?? new NodeInfoAttribute();
            Type = type.FullName + ", " + type.Assembly.GetName().Name;
            DisplayName = info.DisplayName ?? type.Name;
            Icon = info.Icon;
            Info = info.Info;
            FileTypeFilter = info.FileTypeFilter;
            Parents = info.Parents == null ? new List<string>()
                : info.Parents.Split(';').Select(NamespaceNames.Normalize).Where(p => p.Length > 0).ToList();
        }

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
    public class ControlTypeInfo
    {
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
    }
}
