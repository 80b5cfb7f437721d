/*
 * Fade durations mapped to codes: 0 s→0, 1 s→2, 2 s→4, 4 s→6.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum FadeTime : int
    {
        Sec_0 = 0,

        Sec_1 = 2,

        Sec_2 = 4,

        Sec_4 = 6
    }
}
