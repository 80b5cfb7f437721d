/*
 * Byte-backed, so a single byte read from the device is cast directly to a state.
 */
namespace lanleLor.Calbevio.FirmwareUpdate.States
{
    /// <summary>
    /// Codes outside these values still cast and are handled as unknown by the states.
    /// </summary>
    public enum BootState : byte
    {
        WaitingForNextTelegram = 0,
        RepeatLastTelegram = 1,
        ErrorWhileWritingRestartBootMode = 2,
        WaitingForSensorResposne = 3,
        NotInBootMode = 4
    }
}
