namespace JaldeMex.Omega.Services.Tracking.Models
{
    /// <summary>
    /// Device's state
    /// </summary>
    public enum DeviceState
    {
        /// <summary>
        /// Device is configured (CYTEZA KO, Zigbee Scene, Modbus Config)
        /// </summary>
        Configured,

        /// <summary>
        /// Device is not configured (CYTEZA KO, Zigbee Scene, Modbus Config)
        /// </summary>
        NotConfigured,

        /// <summary>
        /// Device is connected to a VPP/Gateway.
        /// </summary>
        Connected,

        /// <summary>
        /// Device is not connected to a VPP/Gateway.
        /// </summary>
        NotConnected
    }
}
