/*
 * Network states read and set through the live-message client; members take implicit values 0 to
 * 2.
 */
namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Models
{
    public enum ZigbeeNetworkStates
    {
        Open,
        Closed,
        Unavailable
    }
}
