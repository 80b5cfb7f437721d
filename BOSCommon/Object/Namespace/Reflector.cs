namespace BOSCommon.Object.Namespace
{
    /// <summary>Makes objects of types named in configurations.</summary>
    public static class Reflector
    {
        /// <summary>A new object of the type (through its parameterless constructor); null for no type.</summary>
        public static object CreateInstance(Type type) => type == null ? null : Activator.CreateInstance(type);

        /// <summary>The type's name as configurations write it: "Namespace.Type, Assembly".</summary>
        public static string GetTypeString(Type type) => type.FullName + ", " + type.Assembly.GetName().Name;
    }
}
