using Newtonsoft.Json;

namespace SollaRex.Common.Attributes
{
    public class EnergyCapacity
    {
        /// <summary>
        /// Current value in reference to capacity. Must be equal to or between 0 and capacityUntilFull.
        /// </summary>
        [JsonProperty("rawValue")]
        public int RawValue { get; set; }

        /// <summary>
        /// Describes which energy capacity the RawValue is expressed in.
        /// </summary>
        [JsonProperty("unit")]
        public string Unit { get; set; }
    }
}
