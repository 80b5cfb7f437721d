using System.Reflection;
using BOSCommon.Helpers.Translations;
using BOSCommon.NameSpace;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.ValueTypes;

namespace BOSCommon.Helpers.Namespace
{
    /// <summary>
    /// The node and control types of the assemblies loaded in the process (the server's plug-ins). The configuration
    /// program first loads them (LoadPluginsConfig: the program's folder and its plugins/ folder) with the translation
    /// tables (Translations/*.json, each { "Language": "en", "Items": [ { "Name": ..., "Text": ... } ] }); the
    /// catalogue tells which node types may be added under which (NodeInfo.Parents) and describes each type.
    /// </summary>
    public static class NamespaceBrowser
    {
        private static readonly object Lock = new object();
        private static List<Type> sTypes;
        private static bool sResolving;

        public static string PluginFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugins");

        public static List<TranslationTable> Translations { get; private set; } = new List<TranslationTable>();

        public static void LoadPluginsConfig()
        {
            lock (Lock)
            {
                if (!sResolving)
                {
                    // Configurations name their node types by assembly: find those loaded from the plug-in folder.
                    AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
                        AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == new AssemblyName(args.Name).Name);
                    sResolving = true;
                }
                var folders = new[] { AppDomain.CurrentDomain.BaseDirectory, PluginFolder };
                foreach (var file in folders.Where(Directory.Exists).SelectMany(f => Directory.GetFiles(f, "*.dll")))
                {
                    try
                    {
                        var name = AssemblyName.GetAssemblyName(file);
                        if (AppDomain.CurrentDomain.GetAssemblies().All(a => a.GetName().Name != name.Name)) Assembly.LoadFrom(file);
                    }
                    catch (Exception)
                    {
                        // not a .NET assembly
                    }
                }
                sTypes = null;
                var translations = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations");
                if (Directory.Exists(translations))
                    Translations = Directory.GetFiles(translations, "*.json")
                        .Select(f => Serialization.JSSer.Deserialize<TranslationTable>(File.ReadAllText(f))).Where(t => t != null).ToList();
            }
        }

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

        /// <summary>The classes that can be made, of the loaded assemblies (looked up again when assemblies were loaded).</summary>
        private static List<Type> Types
        {
            get
            {
                lock (Lock)
                {
                    var count = AppDomain.CurrentDomain.GetAssemblies().Length;
                    if (sTypes == null || count != sTypesAssemblies)
                    {
                        sTypes = LoadedTypes().Where(CanBeMade).ToList();
                        sTypesAssemblies = count;
                    }
                    return sTypes;
                }
            }
        }

        private static int sTypesAssemblies;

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
            return kind == null ? null : Controls.FirstOrDefault(c => FindType(c.Type) is Type type && kind.IsAssignableFrom(type));
        }

        /// <summary>A class that can be made (types whose own dependencies can't be loaded are none).</summary>
        private static bool CanBeMade(Type type)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && type.GetCustomAttributes(false) != null;
            }
            catch (Exception exception) when (exception is TypeLoadException || exception is FileNotFoundException || exception is FileLoadException)
            {
                return false;
            }
        }

        private static bool Is(Type type, Type baseType)
        {
            try
            {
                return baseType.IsAssignableFrom(type);
            }
            catch (Exception exception) when (exception is TypeLoadException || exception is FileNotFoundException || exception is FileLoadException)
            {
                return false;
            }
        }

        /// <summary>Every node type (a NodeBase with NodeInfo that can be made).</summary>
        public static List<NodeTypeInfo> NodeTypes =>
            Types.Where(t => Is(t, typeof(NodeBase)) && t.IsDefined(typeof(NodeInfoAttribute), false)).Select(t => new NodeTypeInfo(t)).ToList();

        /// <summary>Every visualisation control type (marked with ControlInfo).</summary>
        public static List<ControlTypeInfo> Controls =>
            Types.Where(t => t.IsDefined(typeof(ControlInfoAttribute), false)).Select(t =>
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

        /// <summary>Finds a loaded type by "Namespace.Type, Assembly" (or "Namespace.Type").</summary>
        public static Type FindType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return null;
            var name = typeName.Split(',')[0].Trim();
            return Types.FirstOrDefault(t => t.FullName == name) ?? Type.GetType(typeName, false);
        }

        /// <summary>The description of a node type; a type no loaded assembly holds is described by its name only.</summary>
        public static NodeTypeInfo GetNodeTypeInfo(string type)
        {
            var found = FindType(type);
            return found != null ? new NodeTypeInfo(found) : new NodeTypeInfo { Type = NamespaceNames.Normalize(type), DisplayName = type.Split(',')[0].Split('.').Last() };
        }

        /// <summary>The description of a control type; one no loaded assembly holds is described by its name only.</summary>
        public static ControlTypeInfo GetControlTypeInfo(string type) =>
            Controls.FirstOrDefault(c => c.Type == NamespaceNames.Normalize(type)) ?? new ControlTypeInfo { Type = NamespaceNames.Normalize(type), DisplayName = type.Split(',')[0].Split('.').Last() };

        /// <summary>
        /// The node types whose first parent type is the given one: the types made for a place in the tree (those
        /// that may also be added under themselves or elsewhere name that place first).
        /// </summary>
        public static List<NodeTypeInfo> GetAvailableSubObjectsWithFirstType(string nodeType)
        {
            var parent = NamespaceNames.Normalize(nodeType);
            return NodeTypes.Where(t => t.Parents.Count > 0 && t.Parents[0] == parent).ToList();
        }

        /// <summary>The node types that may be added under a node of the given type (it is one of their parents).</summary>
        public static List<NodeTypeInfo> GetAvailableSubObjects(string nodeType)
        {
            var parent = NamespaceNames.Normalize(nodeType);
            return NodeTypes.Where(t => t.Parents.Contains(parent)).OrderBy(t => t.DisplayName).ToList();
        }

        /// <summary>True when a node of the source's type may be added under the target.</summary>
        public static bool CheckObjectCompatibility(NodeHost source, NodeHost target) =>
            source != null && target != null && GetNodeTypeInfo(source.NodeObjectType).Parents.Contains(NamespaceNames.Normalize(target.NodeObjectType));

        /// <summary>True when some node type may be added under the node.</summary>
        public static bool CheckIfObjectCanBeAddedToTree(NodeHost host) => host != null && GetAvailableSubObjects(host.NodeObjectType).Count > 0;
    }
}
