namespace JaldeMex.Omega.Services.CytezaTopology
{
    /// <summary>
    /// The type of CYTEZA topology
    /// </summary>
    public enum EnumCytezaTopologyType
    {
        /// <summary>
        /// TP Backbone (TP devices in line 0)
        /// </summary>
        TpBackbone = 0,

        /// <summary>
        /// IP backbone (IP devices in line 0)
        /// </summary>
        IpBackbone = 1,

        /// <summary>
        /// IP main lines (Couplers and routers are defined in line 0)
        /// </summary>
        IpMainLine = 2
    }
}
