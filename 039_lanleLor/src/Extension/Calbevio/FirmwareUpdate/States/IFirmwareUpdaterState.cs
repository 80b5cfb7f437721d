/*
 * One step of the update state machine: PerformAction returns the next state, and the loop stops
 * at a final one.
 */
using Extension.Calbevio.Firmware;

namespace Extension.Calbevio.FirmwareUpdate.States
{
    public interface IFirmwareUpdaterState
    {
        IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger);
        bool IsFinalState { get; }
    }
}
