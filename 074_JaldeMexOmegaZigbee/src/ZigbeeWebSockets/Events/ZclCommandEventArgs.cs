/*
 * Event data carrying the CommandZclData passed to the constructor, exposed through a settable
 * Data property.
 */
using System;
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events
{
    public class ZclCommandEventArgs : EventArgs
    {
        // Public Properties

        public CommandZclData Data { get; set; }

        // Constructors

        public ZclCommandEventArgs(CommandZclData data)
        {
            Data = data;
        }
    }
}
