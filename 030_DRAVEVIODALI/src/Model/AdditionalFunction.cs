/*
 * Extra function a gateway item may run, with None as zero.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum AdditionalFunction : int
    {
        None = 0,
        Slave = 1,
        Sequence = 2,
        LightController = 3,
        Staircase = 4
    }
}
