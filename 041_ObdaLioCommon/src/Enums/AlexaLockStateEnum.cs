/*
 * Lock states. LOCKED is 0, so default(AlexaLockStateEnum) reads as LOCKED.
 */
namespace ObdaLio.Common.Enums
{
    [System.Serializable]
    public enum AlexaLockStateEnum
    {
        LOCKED,
        UNLOCKED,
        JAMMED
    }
}
