/*
 * Event data that carries the updateable device which failed to communicate during a firmware
 * update.
 */
using System;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public class DeviceCommunicationTimeoutEventArgs : EventArgs
    {
        #region Public Properties
        /// <summary>
        /// Device that failed to communicate during firmware update.
        /// </summary>
        public IPRS30.IUpdateableDevice Device { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the device as given, null included; only this constructor sets it.
        /// </summary>
        public DeviceCommunicationTimeoutEventArgs(IPRS30.IUpdateableDevice device)
        {
            Device = device;
        }
        #endregion
    }
}
