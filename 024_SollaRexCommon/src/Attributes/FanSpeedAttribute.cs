using System.Collections.Generic;
using Newtonsoft.Json;

namespace SollaRex.Common.Attributes
{
    public class FanSpeeds
    {
        public FanSpeeds()
        {
            Speeds = new List<FanSpeed>();
            Ordered = false;
        }

        /// <summary>
        /// Map key-value set, where the key matches the possible values for a state attribute (for example online or offline) as returned by the countSetting node, and the value maps to a strings object that indicates the synonyms and name of the state attribute in human readable form.
        /// </summary>
        [JsonProperty("speeds")]
        public List<FanSpeed> Speeds { get; set; }

        /// <summary>
        /// True or false, indicating if the set of synonyms caters for a linear set of modes as defined in the 'settings' entry.
        ///To define an available mode as ordered the attribute must be set to true, The default is false.
        /// </summary>
        [JsonProperty("ordered")]
        public bool Ordered { get; set; }
    }

    public class FanSpeed
    {
        public FanSpeed()
        {
            SpeedValues = new List<FanSpeedValue>();
        }

        /// <summary>
        /// High, medium, low, etc.
        /// </summary>
        [JsonProperty("speed_name")]
        public string SpeedName { get; set; }

        /// <summary>
        /// Speeds of the fanSpeed with synonyms.
        /// </summary>
        [JsonProperty("speed_values")]
        public List<FanSpeedValue> SpeedValues { get; set; }
    }

    public class FanSpeedValue
    {
        public FanSpeedValue()
        {
            SpeedSynonym = new List<string>();

            Language = "en";
        }

        /// <summary>
        /// Full height, maximum height etc.
        /// </summary>
        [JsonProperty("speed_synonym")]
        public List<string> SpeedSynonym { get; set; }

        /// <summary>
        /// En
        /// </summary>
        [JsonProperty("lang")]
        public string Language { get; set; }
    }
}
