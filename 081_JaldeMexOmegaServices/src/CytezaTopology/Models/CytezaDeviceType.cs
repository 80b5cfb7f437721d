namespace JaldeMex.Omega.Services.CytezaTopology.Models
{
    /// <summary>
    /// Device Type
    /// </summary>
    public enum CytezaDeviceType
    {
        /// <summary>
        /// Device
        /// </summary>
        Device,

        /// <summary>
        /// Actuator
        /// </summary>
        Actuator,

        /// <summary>
        /// Power supply
        /// </summary>
        PowerSupply,

        /// <summary>
        /// Coupler
        /// </summary>
        Coupler,

        /// <summary>
        /// Repeater
        /// </summary>
        Repeater,

        /// <summary>
        /// Router
        /// </summary>
        Router
    }
}
