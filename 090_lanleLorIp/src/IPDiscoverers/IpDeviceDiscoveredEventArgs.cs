/*
 * Event payload carrying one discovered IpDevice, set once in the constructor and read-only
 * afterwards.
 */
using System;
using lanleLor.Ip.Devices;

namespace lanleLor.Ip.IPDiscoverers
{
    public class IpDeviceDiscoveredEventArgs : EventArgs
    {
        public IpDevice Device { get; private set; }


       
        public IpDeviceDiscoveredEventArgs(IpDevice device) 
        {
            Device = device;
        }
    }
}
