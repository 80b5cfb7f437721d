/*
 * Emergency test state codes 0–3: idle, pending, running, interrupted.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum EmergencyTestStatus
    {
        IdleEnded,

        Pending,

        Running,

        Interrupted
    }
}
