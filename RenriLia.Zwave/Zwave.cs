namespace RenriLia.Zwave.Common
{
    /// <summary>State of a Z-Wave node as the controller last saw it.</summary>
    public enum NodeStatus
    {
        Unknown,
        Alive,
        Asleep,
        Awake,
        Dead,
        Failed,
    }

    /// <summary>A node of the Z-Wave network as the controller's node list shows it.</summary>
    [Serializable]
    public class BasicNodeInfo
    {
        public int Id { get; set; }
        /// <summary>Path of the node's device in the tree.</summary>
        public string Path { get; set; }
        /// <summary>The device class.</summary>
        public string ClassName { get; set; }
        /// <summary>True for always-listening (mains powered) nodes.</summary>
        public bool Listening { get; set; }
        public NodeStatus Status { get; set; }
    }
}

namespace RenriLia.Zwave.Commands.Management.Settings
{
    /// <summary>The association groups of a Z-Wave node.</summary>
    [Serializable]
    public class AssociationInfo
    {
        public List<AssociationGroupInfo> Groups { get; set; } = new List<AssociationGroupInfo>();
    }

    /// <summary>One association group: the nodes it sends to, and how many it may hold.</summary>
    [Serializable]
    public class AssociationGroupInfo
    {
        public int ID { get; set; }
        public int MaxAssociations { get; set; }
        public List<AssociationNodeItem> NodeItemList { get; set; } = new List<AssociationNodeItem>();
    }

    /// <summary>A node (and, for multi-channel nodes, its channel) in an association group.</summary>
    [Serializable]
    public class AssociationNodeItem
    {
        public byte NodeId { get; set; }
        public byte Channel { get; set; }
    }
}
