namespace BOSCommon.Node.Common
{
    public partial class NodeHost
    {
        private string mID;

        /// <summary>
        /// The node's unique ID, which stays when the node is renamed or moved (cloud bridges name their devices
        /// by it). The server sets the stored ID when it loads the tree; a new node gets a new one.
        /// </summary>
        public string ID
        {
            get => mID ?? (mID = Guid.NewGuid().ToString("N"));
            set => mID = value;
        }
    }
}
