using System.Reflection;
using BOSCommon.NameSpace;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.ValueTypes;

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

        private static readonly object CacheLock = new object();
        private static int mCachedAssemblies;
        private static List<ControlTypeInfo> mControls;

        /// <summary>Every visualisation control type (marked with ControlInfo), looked up again when assemblies were loaded.</summary>
        public static List<ControlTypeInfo> Controls
        {
            get
            {
                lock (CacheLock)
                {
                    var count = AppDomain.CurrentDomain.GetAssemblies().Length;
                    if (mControls == null || count != mCachedAssemblies)
                    {
                        mControls = FindControls();
                        mCachedAssemblies = count;
                    }
                    return mControls.ToList();
                }
            }
        }

        /// <summary>
        /// The control made for values of a kind: the first control type that shows booleans (IValueDataBoolean),
        /// integers, enumerations and modes (IValueDataInteger) or floating-point numbers (IValueDataDouble); null for other kinds.
        /// </summary>
        public static ControlTypeInfo GetValueControl(Type valueType)
        {
            if (valueType == null) return null;
            valueType = Nullable.GetUnderlyingType(valueType) ?? valueType;
            var kind = valueType == typeof(bool) ? typeof(IValueDataBoolean)
                : valueType == typeof(double) || valueType == typeof(float) || valueType == typeof(decimal) ? typeof(IValueDataDouble)
                : valueType == typeof(int) || valueType == typeof(long) || valueType == typeof(short) || valueType == typeof(byte) || valueType.IsEnum || valueType == typeof(BOSEnum) ? typeof(IValueDataInteger)
                : null;
            return kind == null ? null : Controls.FirstOrDefault(c => Type.GetType(c.Type) is Type type && kind.IsAssignableFrom(type));
        }

        private static List<ControlTypeInfo> FindControls() =>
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
