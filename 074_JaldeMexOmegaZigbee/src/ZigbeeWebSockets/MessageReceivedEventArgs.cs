/*
 * Event data that pairs a message type string with its message object; both can be reassigned
 * after construction.
 */
using JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Messages;
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets
{
    public class MessageReceivedEventArgs : EventArgs
    {
        public string Type { get; set; }
        public MessageBase Message { get; set; }
        public MessageReceivedEventArgs(string type, MessageBase message)
        {
            Type = type;
            Message = message;
        }
    }
}
