/*
 * Contract for one step of the update: perform the step and return the next state, which may be
 * the same instance to retry.
 */
using lanleLor.Calbevio.Firmware;

namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    /// <summary>
    /// State of the firmware updater
    /// </summary>
    public interface IFirmwareUpdaterState
    {
        /// <summary>
        /// Performs the action of the given state and returns the next state
        /// </summary>
        /// <param name="firmware">Firmware being updated</param>
        /// <param name="logger">Logger</param>
        /// <returns>Following state of the firmware updater</returns>
        IFirmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger);

        /// <summary>
        /// True means the updater loop stops after assigning this state and never calls
        /// PerformAction on it.
        /// </summary>
        bool IsFinalState { get; }
    }
}
