/*
 * Boot status byte read from the device; value 3 makes GetBootState pause and read again.
 */
namespace Extension.Calbevio.FirmwareUpdate.States
{
    public enum BootState : byte
    {
        WaitingForNextTelegram = 0,
        RepeatLastTelegram = 1,
        ErrorWhileWritingRestartBootMode = 2,
        WaitingForSensorResposne = 3,
        NotInBootMode = 4
    }
}
