/*
 * Lamp state codes 0–5, including lamp failure, slave failure and lost.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum LampStatus
    {
        None = 0,

        On = 1,

        Off = 2,

        LampFailure = 3,

        SlaveFailure = 4,

        Lost = 5
    }
}
