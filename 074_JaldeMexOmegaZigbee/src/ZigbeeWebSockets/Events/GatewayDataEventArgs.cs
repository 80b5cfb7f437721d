/*
 * Event data holding only the IEEE address text passed to the constructor, stored unchanged.
 */
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events
{
    public class GatewayDataEventArgs : EventArgs
    {
        // Public Properties

        public string IeeeAddress { get; set; }

        // Constructors

        public GatewayDataEventArgs(string ieeeAddress)
        {
            IeeeAddress = ieeeAddress;
        }
    }
}
