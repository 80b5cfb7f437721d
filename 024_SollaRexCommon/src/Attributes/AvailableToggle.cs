using System.Collections.Generic;
using Newtonsoft.Json;
using SollaRex.Common.Enums;
using BOSCommon.Helpers;

namespace SollaRex.Common.Attributes
{
    /// <summary>
    /// An attribute that is sent to Google to create a new onOff toggle.
    /// https://developers.google.com/actions/smarthome/traits/toggles
    /// </summary>
    public class AvailableToggle
    {
        public AvailableToggle(string modeName, LanguageEnum language)
        {
            Name = modeName;
            NameValues = new List<NameValue>();

            var nameValue = new NameValue(language);
            nameValue.NameSynonym.Add(modeName);
            NameValues.Add(nameValue);
        }

        /// <summary>
        /// Arbitrary value for device manufacturer’s reference.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; }

        /// <summary>
        /// You must pass at least one nameValues value for your toggle.
        /// Use your mode/name as used in Google Home app to populate nameSynonym.
        /// </summary>
        [JsonProperty("name_values")]
        public List<NameValue> NameValues { get; }
    }
}
