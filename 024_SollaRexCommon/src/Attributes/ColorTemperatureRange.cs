/*
 * Carries a Kelvin colour temperature range as temperatureMinK and temperatureMaxK; the empty
 * constructor leaves both at 0.
 */
using Newtonsoft.Json;

namespace SollaRex.Common.Attributes
{
    public class ColorTemperatureRange
    {
        public ColorTemperatureRange()
        {
        }

        /// <summary>
        /// Stores both bounds exactly as given, without reordering them.
        /// </summary>
        public ColorTemperatureRange(int min, int max)
        {
            TemperatureMinK = min;
            TemperatureMaxK = max;
        }

        [JsonProperty("temperatureMinK")]
        public int TemperatureMinK { get; set; }

        [JsonProperty("temperatureMaxK")]
        public int TemperatureMaxK { get; set; }
    }
}
