using Newtonsoft.Json;
using BOSCommon.Drawing;

namespace SollaRex.Common.States
{
    /// <summary>
    /// A colour state: an RGB colour as one number (0xRRGGBB, spectrumRGB), or a colour temperature
    /// in Kelvin (temperatureK). Only the one that is set is written.
    /// </summary>
    public class GoogleColor
    {
        public GoogleColor()
        {
        }

        public GoogleColor(Color color)
        {
            SpectrumRGB = (color.R << 16) | (color.G << 8) | color.B;
        }

        public GoogleColor(int temperatureK)
        {
            TemperatureK = temperatureK;
        }

        [JsonProperty("spectrumRGB", NullValueHandling = NullValueHandling.Ignore)]
        public int? SpectrumRGB { get; set; }

        [JsonProperty("temperatureK", NullValueHandling = NullValueHandling.Ignore)]
        public int? TemperatureK { get; set; }

        /// <summary>The RGB colour of SpectrumRGB.</summary>
        public Color GetColor()
        {
            int rgb = SpectrumRGB ?? 0;
            return Color.FromArgb((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
        }
    }
}
