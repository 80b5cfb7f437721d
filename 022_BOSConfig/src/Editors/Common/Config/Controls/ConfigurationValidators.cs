using System.Linq;
using BOSCommon.Node.Common;

namespace BOSConfig.Editors.Common.Config.Controls
{
    /// <summary>The rules for node names in the tree: unique among siblings, no '\' (the path separator) and no '~'.</summary>
    public static class ConfigurationValidators
    {
        public static bool CheckIfObjectAlreadyExists(NodeHost parent, string name) => parent.GetNodes().Any(n => n.Name == name);

        public static bool CheckIfObjectContainsIllegalChars(string name) => name.IndexOf('\\') >= 0 || name.IndexOf('~') >= 0;

        /// <summary>The name, or the name with the lowest number appended that no subnode of the target has.</summary>
        public static string GetUniqueName(NodeHost target, string name)
        {
            var unique = name;
            for (var i = 1; CheckIfObjectAlreadyExists(target, unique); i++) unique = name + " " + i;
            return unique;
        }
    }

    /// <summary>What is being dragged in a node tree (a tree node of this or another tree view).</summary>
    public static class NodeTreeViewHelper
    {
        public static object DraggedObject { get; set; }
    }
}
