/*
 * Stand-in for EIBA.Interop.Falcon, the COM interop assembly of the bus driver ("Falcon"), which
 * can't be had: the connection object and the modes it opens in, as 052_ko uses them. No bus
 * interface is attached to the stand-in: an object opens and closes, and no gateway answers.
 */
using System;

namespace EIBA.Interop.Falcon
{
    public enum FalconOpenMode
    {
        Device,
        Connected,
        Connectionless,
        BusMonitor
    }

    public interface ConnectionObject
    {
        bool IsOpen { get; }

        /// <summary>Individual address of the interface's gateway, -1 while none has answered.</summary>
        int GatewayAddress { get; }

        void Close();
    }

    public class ConnectionObjectClass : ConnectionObject
    {
        /// <summary>Opens the object; with no bus interface attached, the driver, its parameters, the mode and the address go nowhere.</summary>
        public ConnectionObjectClass(Guid driverId, string parameters, FalconOpenMode mode, int address, int timeout)
        {
            IsOpen = true;
        }

        public bool IsOpen { get; private set; }

        public int GatewayAddress => -1;

        public void Close()
        {
            IsOpen = false;
        }
    }
}
