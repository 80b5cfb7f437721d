/*
 * A firmware-update step performs its action, returns the next step and flags finality.
 */
namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    public interface IFirrmwareUpdaterState
    {
        IFirrmwareUpdaterState PerformAction(Firmware.Firmware firmware, IFirmwareUpdateLogger logger);
        bool IsFinalState { get; }
    }
}
