/*
 * Event data carrying a ZigbeeNetworkStates value that the constructor sets; the public setter
 * still lets handlers change it later.
 */
using System;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Models;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events
{
    public class NetworkStateEventArgs : EventArgs
    {
        // Public Properties

        public ZigbeeNetworkStates NetworkState { get; set; }

        // Constructors

        public NetworkStateEventArgs(ZigbeeNetworkStates networkState)
        {
            NetworkState = networkState;
        }
    }
}
