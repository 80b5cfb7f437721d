/*
 * Emergency test outcome codes 0–4, with NoResult at 0xFF (255).
 */
namespace DRAVEVIO.DALI.Model
{
    public enum EmergencyTestResult
    {
        Ended,
        Error,
        Timeout,
        NotPassed,
        BatteryOperatingLifeTooShort,
        NoResult = 0xFF
    }
}
