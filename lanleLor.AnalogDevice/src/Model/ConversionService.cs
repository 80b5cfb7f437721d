using System;
using System.Globalization;
using lanleLor.AnalogDevice.Interfaces;

namespace lanleLor.AnalogDevice.Model
{
    /// <summary>Shows GPS coordinates (1/10000 degree) in degrees with their hemisphere.</summary>
    public class ConversionService : IConversionService
    {
        public string RenderLongitude(int longitude) => Render(longitude, "E", "W");

        public string RenderLatitude(int latitude) => Render(latitude, "N", "S");

        private static string Render(int value, string positive, string negative)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:F4}° {1}", Math.Abs(value) / 10000.0, value >= 0 ? positive : negative);
        }
    }
}
