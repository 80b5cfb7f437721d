/*
 * Event data carrying an update log that has been read, exposed read-only after construction.
 */
using System;
using lanleLor.Ip.Devices.FirmwareUpdaters;

namespace lanleLor.Ip.IPRS30.Interfaces
{
    public class UpdateLogReadEventArgs : EventArgs
    {
        public UpdateLog UpdateLog { get; }

        public UpdateLogReadEventArgs(UpdateLog updateLog)
        {
            UpdateLog = updateLog;
        }
    }
}
