/*
 * Tells whether an index refers to a device (0) or group (1).
 */
namespace DRAVEVIO.DALI.Model
{
    public enum GroupOrDevice : int
    {
        Device = 0,

        Group = 1
    }
}
