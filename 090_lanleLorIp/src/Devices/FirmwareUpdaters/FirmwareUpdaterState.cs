/*
 * Lifecycle of an updater run; NotStarted, value 0, is the default.
 */
namespace lanleLor.Ip.Devices.FirmwareUpdaters
{
    public enum FirmwareUpdaterState
    {
        NotStarted,
        Running,
        CompletedWithSuccess,
        Error,
        Cancelled,
        Timeout,
        Unknown,
        Success = CompletedWithSuccess
    }
}
