using System.Collections.Generic;
using Newtonsoft.Json;

namespace SollaRex.Common.Attributes
{
    /// <summary>One sensor in the sensorStatesSupported attribute: numeric (with a unit) or descriptive (with its states).</summary>
    public class SensorCapabilities
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("numericCapabilities")]
        public SensorNumericCapabilities NumericCapabilities { get; set; }

        [JsonProperty("descriptiveCapabilities")]
        public SensorDescriptiveCapabilities DescriptiveCapabilities { get; set; }
    }

    public class SensorNumericCapabilities
    {
        [JsonProperty("rawValueUnit")]
        public string RawValueUnit { get; set; }
    }

    public class SensorDescriptiveCapabilities
    {
        [JsonProperty("availableStates")]
        public List<string> AvailableStates { get; set; }
    }

    /// <summary>The rotationDegreesRange attribute.</summary>
    public class RotationDegreesRange
    {
        public RotationDegreesRange(int min, int max)
        {
            RotationDegreesMin = min;
            RotationDegreesMax = max;
        }

        [JsonProperty("rotationDegreesMin")]
        public int RotationDegreesMin { get; set; }

        [JsonProperty("rotationDegreesMax")]
        public int RotationDegreesMax { get; set; }
    }

    /// <summary>The temperatureRange attribute of a temperature control.</summary>
    public class TemperatureRange
    {
        public TemperatureRange(double minThresholdCelsius, double maxThresholdCelsius)
        {
            MinThresholdCelsius = minThresholdCelsius;
            MaxThresholdCelsius = maxThresholdCelsius;
        }

        [JsonProperty("minThresholdCelsius")]
        public double MinThresholdCelsius { get; set; }

        [JsonProperty("maxThresholdCelsius")]
        public double MaxThresholdCelsius { get; set; }
    }
}
