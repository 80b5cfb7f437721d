/*
 * Event data that names a device by both its numeric network address and its IEEE address text, as
 * given to the constructor.
 */
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events
{
    public class DeviceEventArgs : EventArgs
    {
        // Public Properties

        public int NetworkAddress { get; set; }

        public string IeeeAddress { get; set; }

        // Constructors

        public DeviceEventArgs(int networkAddress, string ieeeAddress)
        {
            NetworkAddress = networkAddress;
            IeeeAddress = ieeeAddress;
        }
    }
}
