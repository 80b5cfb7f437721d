/*
 * Event data that carries the exception raised for a device, stored exactly as the constructor
 * receives it.
 */
using System;

namespace JaldeMex.Omega.Zigbee.ZigbeeWebSockets.Events
{
    public class DeviceErrorEventArgs : EventArgs
    {
        // Public Properties

        public Exception Exception { get; set; }

        // Constructors
        public DeviceErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }
    }
}
