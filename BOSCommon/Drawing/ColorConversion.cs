namespace BOSCommon.Drawing
{
    public static class ColorConversion
    {
        /// <summary>The Windows Forms colour of a configuration colour (a system colour by its name, else its ARGB value).</summary>
        public static System.Drawing.Color ToWindowsColor(this Color color) =>
            !string.IsNullOrEmpty(color.SystemColor) ? System.Drawing.Color.FromName(color.SystemColor) : System.Drawing.Color.FromArgb(color.Argb);
    }
}
