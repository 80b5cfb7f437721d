using System.Reflection;

namespace BOSCommon.Node.Attributes
{
    /// <summary>A node function as the configuration program lists it (its NodeFunction and parameters).</summary>
    [Serializable]
    public class NodeFunctionInfo
    {
        public NodeFunctionInfo(MethodInfo method)
        {
            var attribute = method.GetCustomAttribute<NodeFunctionAttribute>(true) ?? new NodeFunctionAttribute();
            Name = method.Name;
            DisplayName = attribute.DisplayName ?? method.Name;
            Description = attribute.Description;
            Category = attribute.Category;
            Hidden = attribute.Hidden;
            Parameters = method.GetParameters().Select(p => new NodeFunctionParameter(p)).ToArray();
        }

        public string Name { get; }
        public string DisplayName { get; }
        public string Description { get; }
        public string Category { get; }
        public bool Hidden { get; }
        public NodeFunctionParameter[] Parameters { get; }

        public override string ToString() => DisplayName;
    }
}
