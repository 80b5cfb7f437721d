using Newtonsoft.Json;

namespace SollaRex.Common.States
{
    /// <summary>A numeric sensor reading in the currentSensorStateData state.</summary>
    public class CurrentSensorStateRaw
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("rawValue")]
        public double RawValue { get; set; }
    }

    /// <summary>A descriptive sensor reading (one of the advertised states) in the currentSensorStateData state.</summary>
    public class CurrentSensorStateData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("currentSensorState")]
        public string CurrentSensorState { get; set; }
    }

    /// <summary>The SensorState notification sent when a descriptive reading changes.</summary>
    public class SensorStateNotification
    {
        [JsonProperty("priority")]
        public int Priority { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("currentSensorState")]
        public string CurrentSensorState { get; set; }
    }

    /// <summary>The currentRunCycle state: the cycle running, the next one, and their language.</summary>
    public class RunCycle
    {
        [JsonProperty("currentCycle")]
        public string CurrentCycle { get; set; }

        [JsonProperty("nextCycle", NullValueHandling = NullValueHandling.Ignore)]
        public string NextCycle { get; set; }

        [JsonProperty("lang")]
        public string Lang { get; set; }
    }
}
