using System;
using System.Windows.Media;

namespace dalnetix.Data
{
    /// <summary>
    /// Colour model of the colour pickers: hue/saturation/brightness (HSB, the HSL of
    /// System.Drawing), hue/saturation/value (HSV) or plain RGB sliders.
    /// </summary>
    public enum ColorSpace
    {
        HSB = 0,
        HSV = 1,
        RGB = 2
    }

    /// <summary>
    /// An RGBW colour of a colour light; each channel is 0..255.
    /// </summary>
    public class RGBValue
    {
        // warm and cold white as red, green, blue
        private static readonly double[] WarmWhite = { 255, 190, 90 };
        private static readonly double[] ColdWhite = { 255, 255, 255 };

        public RGBValue(double red, double green, double blue) : this(red, green, blue, 0) { }

        public RGBValue(double red, double green, double blue, double white)
        {
            ColorRed = red;
            ColorGreen = green;
            ColorBlue = blue;
            ColorWhite = white;
        }

        /// <summary>
        /// The colour of a tunable white light at the colour temperature given in percent
        /// (0 = cold white, 100 = warm white).
        /// </summary>
        public RGBValue(double temperature)
        {
            double t = Clamp(temperature, 0, 100) / 100.0;
            ColorRed = ColdWhite[0] + (WarmWhite[0] - ColdWhite[0]) * t;
            ColorGreen = ColdWhite[1] + (WarmWhite[1] - ColdWhite[1]) * t;
            ColorBlue = ColdWhite[2] + (WarmWhite[2] - ColdWhite[2]) * t;
        }

        public double ColorRed { get; set; }
        public double ColorGreen { get; set; }
        public double ColorBlue { get; set; }
        public double ColorWhite { get; set; }

        public Color Color
        {
            get { return Color.FromRgb(ToByte(ColorRed), ToByte(ColorGreen), ToByte(ColorBlue)); }
        }

        public void CopyColorFromRGB(RGBValue source)
        {
            if (source == null) return;
            ColorRed = source.ColorRed;
            ColorGreen = source.ColorGreen;
            ColorBlue = source.ColorBlue;
            ColorWhite = source.ColorWhite;
        }

        /// <summary>
        /// The colour as it is seen: the white channel is mixed into red, green and blue.
        /// </summary>
        public RGBValue NormalizeRGBW()
        {
            return NormalizeRGBW(this);
        }

        public RGBValue NormalizeRGBW(RGBValue value)
        {
            double w = value.ColorWhite;
            return new RGBValue(Math.Min(255, value.ColorRed + w), Math.Min(255, value.ColorGreen + w), Math.Min(255, value.ColorBlue + w));
        }

        public double GetSaturation_HSV()
        {
            double max = Math.Max(ColorRed, Math.Max(ColorGreen, ColorBlue));
            double min = Math.Min(ColorRed, Math.Min(ColorGreen, ColorBlue));
            return max <= 0 ? 0 : (max - min) / max;
        }

        public double GetBrightness_HSV()
        {
            return Math.Max(ColorRed, Math.Max(ColorGreen, ColorBlue)) / 255.0;
        }

        /// <summary>
        /// Brush of the saturation slider: from grey (no saturation) to the full colour.
        /// </summary>
        public Brush SliderBrushSaturation(ColorSpace colorSpace)
        {
            double hue = GetHue();
            double brightness = colorSpace == ColorSpace.HSV ? Math.Max(GetBrightness_HSV(), 0.01) : 0.5;
            return Gradient(From(colorSpace, hue, 0, brightness).Color, From(colorSpace, hue, 1, brightness).Color);
        }

        public Brush SliderBrushSaturation_HSB()
        {
            return SliderBrushSaturation(ColorSpace.HSB);
        }

        /// <summary>
        /// Brush of the brightness slider: from black to the brightest form of the colour.
        /// </summary>
        public Brush SliderBrushBrightness(ColorSpace colorSpace)
        {
            double hue = GetHue();
            double saturation = colorSpace == ColorSpace.HSV ? GetSaturation_HSV() : 1;
            return Gradient(Colors.Black, From(colorSpace, hue, saturation, colorSpace == ColorSpace.HSV ? 1 : 0.5).Color);
        }

        public static RGBValue FromHSV(double hue, double saturation, double value)
        {
            double h = ((hue % 360) + 360) % 360 / 60.0;
            double c = value * saturation;
            double x = c * (1 - Math.Abs(h % 2 - 1));
            return FromChroma(h, c, x, value - c);
        }

        /// <summary>
        /// Hue in degrees, saturation and brightness 0..1, as System.Drawing.Color reports them
        /// (GetHue, GetSaturation, GetBrightness).
        /// </summary>
        public static RGBValue FromHSB(double hue, double saturation, double brightness)
        {
            double h = ((hue % 360) + 360) % 360 / 60.0;
            double c = (1 - Math.Abs(2 * brightness - 1)) * saturation;
            double x = c * (1 - Math.Abs(h % 2 - 1));
            return FromChroma(h, c, x, brightness - c / 2);
        }

        /// <summary>
        /// Preview of a tunable white light: colour temperature and brightness in percent.
        /// </summary>
        public static RGBValue TwPreview(double temperature, double brightness)
        {
            RGBValue white = new RGBValue(temperature);
            double b = Clamp(brightness, 0, 100) / 100.0;
            return new RGBValue(white.ColorRed * b, white.ColorGreen * b, white.ColorBlue * b);
        }

        private static RGBValue From(ColorSpace colorSpace, double hue, double saturation, double brightness)
        {
            return colorSpace == ColorSpace.HSV ? FromHSV(hue, saturation, brightness) : FromHSB(hue, saturation, brightness);
        }

        private static RGBValue FromChroma(double h, double c, double x, double m)
        {
            double r = 0, g = 0, b = 0;
            if (h < 1) { r = c; g = x; }
            else if (h < 2) { r = x; g = c; }
            else if (h < 3) { g = c; b = x; }
            else if (h < 4) { g = x; b = c; }
            else if (h < 5) { r = x; b = c; }
            else { r = c; b = x; }
            return new RGBValue(Math.Round((r + m) * 255), Math.Round((g + m) * 255), Math.Round((b + m) * 255));
        }

        private double GetHue()
        {
            return System.Drawing.Color.FromArgb(ToByte(ColorRed), ToByte(ColorGreen), ToByte(ColorBlue)).GetHue();
        }

        private static Brush Gradient(Color from, Color to)
        {
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.GradientStops.Add(new GradientStop(from, 0.0));
            brush.GradientStops.Add(new GradientStop(to, 1.0));
            return brush;
        }

        private static byte ToByte(double value)
        {
            return (byte)Clamp(Math.Round(value), 0, 255);
        }

        private static double Clamp(double value, double min, double max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }
}
