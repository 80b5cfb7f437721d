/*
 * Event data for a firmware upgrade on the device with the given IEEE address, holding its
 * progress and completion.
 */
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events
{
    public class FirmwareUpgradeEventArgs : EventArgs
    {
        // Public Properties
        
        public string IeeeAddress { get; set; }

        /// <summary>
        /// Both Progress and Complete are nullable, so an event may carry one, both or neither.
        /// </summary>
        public int? Progress { get; set; }

        public bool? Complete { get; set; }

        // Constructors

        public FirmwareUpgradeEventArgs(string ieeeAddress, int? progress, bool? complete)
        {
            IeeeAddress = ieeeAddress;
            Progress = progress;
            Complete = complete;
        }
    }
}
