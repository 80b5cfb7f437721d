namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    /// <summary>
    /// Represent type of connection interface.
    /// </summary>
    public enum InterfaceType
    {
        /// <summary>
        /// Ethernet interfcae.
        /// </summary>
        Ethernet = 0,
        /// <summary>
        /// USB Interface.
        /// </summary>
        USB = 1,
    }
}
