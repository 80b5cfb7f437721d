namespace BOSCommon.Node.Common
{
    public partial class NodeHost
    {
        /// <summary>The hosts of the nodes below this one whose type is named "Namespace.Type, Assembly" (or "Namespace.Type").</summary>
        public List<NodeHost> GetSubnodes(string typeName)
        {
            var name = typeName.Split(',').Select(part => part.Trim()).ToArray();
            return ToList().Skip(1).Where(node => node.NodeObject.GetType().FullName == name[0]
                && (name.Length < 2 || node.NodeObject.GetType().Assembly.GetName().Name == name[1])).ToList();
        }
    }
}
