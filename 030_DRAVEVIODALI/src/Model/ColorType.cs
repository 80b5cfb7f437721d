/*
 * Colour representation of a device, from none to RGBW, numbered 0–5.
 */
namespace DRAVEVIO.DALI.Model
{
    public enum ColorType : int
    {
        CT_NO_COLOR = 0,

        CT_COLOR_TEMP = 1,

        CT_XY = 2,

        CT_PRIMARY_N = 3,

        CT_RGB = 4,

        CT_RGBW = 5
    }
}
