using System.Reflection;
using BOSCommon.Helpers.Translations;
using BOSCommon.Interfaces;
using BOSCommon.NameSpace;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;

namespace BOSCommon.Helpers.Namespace
{
    /// <summary>
    /// The configuration program's catalogue of node and control types: LoadPluginsConfig loads the plug-in
    /// assemblies (the program's folder and its plugins/ folder) and the translation tables (Translations/*.json,
    /// each { "Language": "en", "Items": [ { "Name": ..., "Text": ... } ] }); the catalogue tells which node types
    /// may be added under which (NodeInfo.Parents) and describes each type.
    /// </summary>
    public static class NamespaceBrowser
    {
        private static readonly object Lock = new object();
        private static List<Type> sNodeTypes;
        private static List<Type> sControlTypes;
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
                sNodeTypes = null;
                sControlTypes = null;
                var translations = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Translations");
                if (Directory.Exists(translations))
                    Translations = Directory.GetFiles(translations, "*.json")
                        .Select(f => Serialization.JSSer.Deserialize<TranslationTable>(File.ReadAllText(f))).Where(t => t != null).ToList();
            }
        }

        private static IEnumerable<Type> LoadedTypes()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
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

        private static List<Type> NodeTypes
        {
            get
            {
                lock (Lock)
                    return sNodeTypes ??= LoadedTypes().Where(t => Is(t, typeof(NodeBase))).ToList();
            }
        }

        private static List<Type> ControlTypes
        {
            get
            {
                lock (Lock)
                    return sControlTypes ??= LoadedTypes().Where(t => Is(t, typeof(IThemeControl))).ToList();
            }
        }

        /// <summary>A class that can be made, of the given base type (types whose own dependencies can't be loaded are none).</summary>
        private static bool Is(Type type, Type baseType)
        {
            try
            {
                return type.IsClass && !type.IsAbstract && baseType.IsAssignableFrom(type);
            }
            catch (TypeLoadException)
            {
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }

        public static string TypeName(Type type) => type.FullName + ", " + type.Assembly.GetName().Name;

        /// <summary>Finds a loaded type by "Namespace.Type, Assembly" (or "Namespace.Type").</summary>
        public static Type FindType(string typeName)
        {
            if (string.IsNullOrEmpty(typeName)) return null;
            var name = typeName.Split(',')[0].Trim();
            return NodeTypes.Concat(ControlTypes).FirstOrDefault(t => t.FullName == name) ?? Type.GetType(typeName, false);
        }

        public static NodeTypeInfo GetNodeTypeInfo(string type) => new NodeTypeInfo(type, FindType(type));

        public static ControlTypeInfo GetControlTypeInfo(string type) => new ControlTypeInfo(type, FindType(type));

        /// <summary>The visualisation control types.</summary>
        public static List<ControlTypeInfo> Controls => ControlTypes.Select(t => new ControlTypeInfo(TypeName(t), t)).ToList();

        /// <summary>The node types that may be added under a node of the given type.</summary>
        public static List<NodeTypeInfo> GetAvailableSubObjectsWithFirstType(string type)
        {
            var name = type.Split(',')[0].Trim();
            return NodeTypes.Select(t => new NodeTypeInfo(TypeName(t), t)).Where(i => i.Parents.Contains(name)).OrderBy(i => i.DisplayName).ToList();
        }

        /// <summary>True when a node of the source's type may be added under the target.</summary>
        public static bool CheckObjectCompatibility(NodeHost source, NodeHost target)
        {
            if (source == null || target == null) return false;
            return GetNodeTypeInfo(source.NodeObjectType).Parents.Contains(target.NodeObject.GetType().FullName);
        }

        /// <summary>True when some node type may be added under the node.</summary>
        public static bool CheckIfObjectCanBeAddedToTree(NodeHost host) =>
            host != null && GetAvailableSubObjectsWithFirstType(host.NodeObjectType).Count > 0;
    }
}
