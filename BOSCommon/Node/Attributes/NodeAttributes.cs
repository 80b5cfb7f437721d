using BOSCommon.Object.Attributes;

namespace BOSCommon.Node.Attributes
{
    /// <summary>Describes a node type: its name and icon in the tree, and under which node types it may be added.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class NodeInfoAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public string Icon { get; set; }
        public string Info { get; set; }
        public string Description { get; set; }
        public string Catergory { get; set; }
        /// <summary>"Type, Assembly; Type, Assembly" of the node types this node may be added under.</summary>
        public string Parents { get; set; }
        public string Controls { get; set; }
        public string ConfigPanel { get; set; }
        public string ConfigStrip { get; set; }
        public bool FolderNode { get; set; }
        public bool UnsortedNode { get; set; }
        public bool SystemNode { get; set; }
        public bool PreventDelete { get; set; }
        public bool PreventRename { get; set; }
        public bool NodeIcon { get; set; }
        public bool Movable { get; set; }
        public bool Template { get; set; }

        /// <summary>The parent type names listed in Parents (type name without the assembly).</summary>
        public IEnumerable<string> ParentTypeNames =>
            (Parents ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split(',')[0].Trim()).Where(p => p.Length > 0);
    }

    /// <summary>A node setting: stored with the node and edited in the configuration program.</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class NodeSettingAttribute : SettingInfoAttribute
    {
    }

    /// <summary>A node value: read and set by clients and references while the server runs.</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class NodeValueAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public bool ReadOnly { get; set; }
        public bool Hidden { get; set; }
        public string Template { get; set; }
        public string Controls { get; set; }
        public string Unit { get; set; }
    }

    /// <summary>A node function: called by clients, tasks and function references.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public class NodeFunctionAttribute : Attribute
    {
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public bool Hidden { get; set; }
    }
}
