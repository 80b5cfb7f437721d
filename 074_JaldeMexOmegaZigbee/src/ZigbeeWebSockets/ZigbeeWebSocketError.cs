/*
 * Failure kinds for the live-message connection, with explicit values starting at zero.
 */
namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets
{
    public enum ZigbeeWebSocketError
    {
        FirmwareUpgradeDetected = 0,
        ConnectionClosed = 1,
        OperationTimedOut = 2,
        ZigbeeNetworkClosed = 3,
        ServerSideError = 4
    }
}
