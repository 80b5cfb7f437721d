/*
 * Colour function of an item: none, Dim2Warm or HCL, as integers.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum ColorFunction : int
    {
        None = 0,

        Dim2Warm = 1,

        HCL = 2
    }
}
