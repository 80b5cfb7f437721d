namespace BOSCommon.Drawing
{
    public partial class Color
    {
        public static Color White => FromArgb(255, 255, 255);
        public static Color Black => FromArgb(0, 0, 0);
    }
}
