using System.Runtime.Serialization;

namespace BOSCommon.Helpers
{
    /// <summary>
    /// Finds the types of stored configurations written by older versions, whose assemblies and namespaces bore
    /// the library's older name (NORSAVAN...): the names are read with the current name, and the type is looked
    /// up among the loaded assemblies when its assembly can't be loaded by name.
    /// </summary>
    public class TypeNameConverter : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            assemblyName = assemblyName.Replace("NORSAVAN", "BOS");
            typeName = typeName.Replace("NORSAVAN", "BOS");
            var type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null) return type;
            var name = assemblyName.Split(',')[0].Trim();
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetName().Name == name).Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null)
                   ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
        }
    }
}
