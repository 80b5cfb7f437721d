using System.Collections.Generic;
using Newtonsoft.Json;

namespace SollaRex.Common.Attributes
{
    public class AvailableLevels
    {
        public AvailableLevels()
        {
            Levels = new List<AvailableLevel>();
            Ordered = false;
        }

        /// <summary>
        /// Map key-value set, where the key matches the possible values for a state attribute (for example online or offline) as returned by the countSetting node, and the value maps to a strings object that indicates the synonyms and name of the state attribute in human readable form.
        /// </summary>
        [JsonProperty("levels")]
        public List<AvailableLevel> Levels { get; set; }

        /// <summary>
        /// True or false, indicating if the set of synonyms caters for a linear set of modes as defined in the 'settings' entry.
        ///To define an available mode as ordered the attribute must be set to true, The default is false.
        /// </summary>
        [JsonProperty("ordered")]
        public bool Ordered { get; set; }
    }

    public class AvailableLevel
    {
        public AvailableLevel()
        {
            LevelValues = new List<AvailableLevelValue>();
        }

        /// <summary>
        /// High, medium, low, etc.
        /// </summary>
        [JsonProperty("level_name")]
        public string LevelName { get; set; }

        /// <summary>
        /// Levels of the availableLevel with synonyms.
        /// </summary>
        [JsonProperty("level_values")]
        public List<AvailableLevelValue> LevelValues { get; set; }
    }

    public class AvailableLevelValue
    {
        public AvailableLevelValue()
        {
            LevelSynonym = new List<string>();

            Language = "en";
        }

        /// <summary>
        /// Full height, maximum height etc.
        /// </summary>
        [JsonProperty("level_synonym")]
        public List<string> LevelSynonym { get; set; }

        /// <summary>
        /// En
        /// </summary>
        [JsonProperty("lang")]
        public string Language { get; set; }
    }
}
