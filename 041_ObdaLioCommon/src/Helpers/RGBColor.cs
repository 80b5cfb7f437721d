namespace ObdaLio.Helpers
{
    /// <summary>
    /// A colour as red, green and blue (0-255), made from those or from Alexa's hue (0-360), saturation and
    /// brightness (0-1), and given back as hue, saturation and brightness.
    /// </summary>
    public class RGBColor
    {
        public RGBColor(byte red, byte green, byte blue)
        {
            R = red;
            G = green;
            B = blue;
        }

        public RGBColor(double hue, double saturation, double brightness)
        {
            var chroma = brightness * saturation;
            var sector = (hue % 360 + 360) % 360 / 60;
            var x = chroma * (1 - Math.Abs(sector % 2 - 1));
            var (r, g, b) = sector < 1 ? (chroma, x, 0d) : sector < 2 ? (x, chroma, 0d) : sector < 3 ? (0d, chroma, x)
                : sector < 4 ? (0d, x, chroma) : sector < 5 ? (x, 0d, chroma) : (chroma, 0d, x);
            var m = brightness - chroma;
            R = ToByte(r + m);
            G = ToByte(g + m);
            B = ToByte(b + m);
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }

        public HSBColor GetHSB()
        {
            double r = R / 255d, g = G / 255d, b = B / 255d;
            var max = Math.Max(r, Math.Max(g, b));
            var delta = max - Math.Min(r, Math.Min(g, b));
            var hue = delta == 0 ? 0 : max == r ? 60 * ((g - b) / delta % 6) : max == g ? 60 * ((b - r) / delta + 2) : 60 * ((r - g) / delta + 4);
            return new HSBColor { Hue = hue < 0 ? hue + 360 : hue, Saturation = max == 0 ? 0 : delta / max, Brightness = max };
        }

        private static byte ToByte(double fraction) => (byte)Math.Round(Math.Max(0, Math.Min(1, fraction)) * 255);
    }

    public class HSBColor
    {
        public double Hue { get; set; }
        public double Saturation { get; set; }
        public double Brightness { get; set; }
    }
}
