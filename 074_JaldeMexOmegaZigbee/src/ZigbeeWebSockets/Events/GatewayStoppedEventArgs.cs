/*
 * Event data holding the text message passed to the constructor when the gateway stops.
 */
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events
{
    public class GatewayStoppedEventArgs : EventArgs
    {
        // Public Properties

        public string Message { get; set; }

        // Constructors
        public GatewayStoppedEventArgs(string message)
        {
            Message = message;
        }
    }
}
