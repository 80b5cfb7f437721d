using BOSCommon.NameSpace;

namespace BOSCommon.Node.Common
{
    public partial class NodeHost
    {
        /// <summary>A node's host outside any tree (a template or a copy that AddSubnodeCopy takes over).</summary>
        public NodeHost(string name, NodeBase nodeObject)
            : this(name, nodeObject, (NodeHost)null)
        {
        }

        /// <summary>The hosts of the direct subnodes whose node object is of type T.</summary>
        public IEnumerable<NodeHost> GetNodes<T>() => mNodes.Where(n => n.NodeObject is T).ToList();

        /// <summary>The host of the subnode at a position.</summary>
        public NodeHost GetNode(int index) => mNodes[index];

        /// <summary>The description of this node's type (its NodeInfo).</summary>
        public NodeTypeInfo NodeTypeInfo => NodeObject.TypeData;

        /// <summary>Has this node and the nodes below it register their texts with the translator.</summary>
        public void RegisterTranslations()
        {
            foreach (var host in ToList()) host.NodeObject.RegisterTranslations();
        }
    }
}
