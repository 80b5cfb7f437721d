namespace BOSCommon.Object.Namespace
{
    /// <summary>Creates objects of types found at run time (node types named in configurations and imports).</summary>
    public static class Reflector
    {
        public static object CreateInstance(Type type) =>
            Activator.CreateInstance(type ?? throw new ArgumentNullException(nameof(type), "The type is not loaded."), true);
    }
}
