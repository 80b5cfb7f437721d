using System.Reflection;
using BOSCommon.NameSpace;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace BOSCommon.Helpers.Namespace
{
    /// <summary>The node and control types of the assemblies loaded in the process (the server's plug-ins).</summary>
    public static class NamespaceBrowser
    {
        private static IEnumerable<Type> LoadedTypes()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException exception)
                {
                    types = exception.Types.Where(t => t != null).ToArray();
                }
                foreach (var type in types) yield return type;
            }
        }

        /// <summary>Every node type (a NodeBase with NodeInfo that can be made).</summary>
        public static List<NodeTypeInfo> NodeTypes =>
            LoadedTypes().Where(t => !t.IsAbstract && typeof(NodeBase).IsAssignableFrom(t) && t.IsDefined(typeof(NodeInfoAttribute), false))
                .Select(t => new NodeTypeInfo(t)).ToList();

        /// <summary>Every visualisation control type (marked with ControlInfo).</summary>
        public static List<ControlTypeInfo> Controls =>
            LoadedTypes().Where(t => !t.IsAbstract && t.IsDefined(typeof(ControlInfoAttribute), false)).Select(t =>
            {
                var info = t.GetCustomAttribute<ControlInfoAttribute>(false);
                return new ControlTypeInfo
                {
                    Type = t.FullName + ", " + t.Assembly.GetName().Name,
                    DisplayName = info.DisplayName ?? t.Name,
                    Icon = info.Icon,
                    Info = info.Info,
                    HasTemplates = info.HasTemplates,
                    Parents = NamespaceNames.List(info.Parents),
                };
            }).ToList();

        /// <summary>
        /// The node types whose first parent type is the given one: the types made for a place in the tree (those
        /// that may also be added under themselves or elsewhere name that place first).
        /// </summary>
        public static List<NodeTypeInfo> GetAvailableSubObjectsWithFirstType(string nodeType)
        {
            var parent = NamespaceNames.Normalize(nodeType);
            return NodeTypes.Where(t => t.Parents.Count > 0 && t.Parents[0] == parent).ToList();
        }
    }
}
