/*
 * Event data that names, by IEEE address text, the device whose provisioning failed.
 */
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events
{
    public class ProvisionFailedEventArgs : EventArgs
    {
        // Public Properties

        public string IeeeAddress { get; set; }

        // Constructors

        public ProvisionFailedEventArgs(string ieeeAddress)
        {
            IeeeAddress = ieeeAddress;
        }
    }
}
