/*
 * Stand-in for EIBA.Interop.Falcon, the COM interop assembly of the bus driver ("Falcon"), which
 * can't be had: the connection object and the modes it opens in, as 052_ko uses them. No bus
 * interface is attached to the connection object: it opens and closes, and no gateway answers.
 * The group, network and gateway management objects (Management.cs) work on the bus stand-in's
 * simulated bus (stubs/Cyteza.Bus).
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

        ConnectionMode Mode { get; set; }

        /// <summary>Individual address the object talks to (0: the interface itself).</summary>
        int TargetAddress { get; set; }

        /// <summary>Opens the object on the driver given by its id ("{guid}") and parameters.</summary>
        DeviceOpenError Open2(string driverId, string parameters);
    }

    public class ConnectionObjectClass : ConnectionObject
    {
        /// <summary>Opens the object; with no bus interface attached, the driver, its parameters, the mode and the address go nowhere.</summary>
        public ConnectionObjectClass(Guid driverId, string parameters, FalconOpenMode mode, int address, int timeout)
        {
            IsOpen = true;
        }

        /// <summary>An object that is not open yet (see Open2).</summary>
        public ConnectionObjectClass()
        {
        }

        public ConnectionMode Mode { get; set; }

        public int TargetAddress { get; set; }

        public DeviceOpenError Open2(string driverId, string parameters)
        {
            if (!Guid.TryParse(driverId, out Guid _))
            {
                return DeviceOpenError.deviceOpenInvalidDriver;
            }
            IsOpen = true;
            return DeviceOpenError.deviceOpenSuccess;
        }

        public bool IsOpen { get; private set; }

        public int GatewayAddress => -1;

        public void Close()
        {
            IsOpen = false;
        }
    }
}
