namespace BOSCommon.Data
{
    /// <summary>The controller's licence data as the server hands it to the nodes (NodeHost.MainNode's GetLicense).</summary>
    [Serializable]
    public partial class License2
    {
        /// <summary>The controller's access ID in the cloud service, which the cloud bridges send along.</summary>
        public string AccessID { get; set; }

        /// <summary>The licence includes the cloud tunnel to the controller (remote access to KNX interfaces).</summary>
        public bool TunnelService { get; set; }
    }
}
