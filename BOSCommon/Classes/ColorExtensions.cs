using DrawingColor = System.Drawing.Color;

namespace BOSCommon.Classes;

public static class ColorExtensions
{
    /// <summary>A darker shade of the colour for drawing a border on it.</summary>
    public static DrawingColor GetBorderColor(this DrawingColor c) =>
        DrawingColor.FromArgb(c.A, (int)(c.R * 0.7), (int)(c.G * 0.7), (int)(c.B * 0.7));
}
