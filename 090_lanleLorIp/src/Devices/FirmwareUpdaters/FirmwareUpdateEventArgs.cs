/*
 * Carries one firmware update notification to subscribers: the step it concerns, whether that step
 * succeeded or failed, and a message, all fixed at construction.
 */
using System;

namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public class FirmwareUpdateEventArgs : EventArgs
    {
        public string Message { get; }
        public FirmwareUpdateActionResult Result { get; }
        public FirmwareUpdateStep FirmwareUpdateStep { get; }

        public FirmwareUpdateEventArgs(string message, FirmwareUpdateActionResult result, FirmwareUpdateStep firmwareUpdateStep)
        {
            FirmwareUpdateStep = firmwareUpdateStep;
            Message = message;
            Result = result;
        }
    }
}
