/*
 * Brightness percentages as 0–255 levels, e.g. 40% gives 0.4 × 255 = 102.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum BrightnessLevelSelected : int
    {
        Percent_0 = 0,

        Percent_1 = 3,

        Percent_5 = 13,

        Percent_10 = 26,

        Percent_20 = 52,

        Percent_40 = 102,

        Percent_60 = 153,

        Percent_80 = 204,

        Percent_100 = 255
    }
}
