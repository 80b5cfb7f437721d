using DrawingColor = System.Drawing.Color;

namespace BOSCommon.General;

public static class ColorBrightness
{
    /// <summary>Perceived brightness (0-255): text on a colour below 130 is drawn white.</summary>
    public static int Brightness(this DrawingColor c) =>
        (int)Math.Sqrt(c.R * c.R * .241 + c.G * c.G * .691 + c.B * c.B * .068);
}
