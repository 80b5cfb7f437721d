using System.Collections.Generic;
using Newtonsoft.Json;
using SollaRex.Common.Enums;
using BOSCommon.Helpers;

namespace SollaRex.Common.Attributes
{
    /// <summary>
    /// Represents an Custom Mode Trait that can be set for a device.
    /// https://developers.google.com/actions/smarthome/traits/modes
    /// </summary>
    public class AvailableMode
    {
        public AvailableMode(string modeName, bool ordered, LanguageEnum language)
        {
            Name = modeName;
            Ordered = ordered;
            NameValues = new List<NameValue>();
            Settings = new List<Setting>();

            var nameValue = new NameValue(language);
            nameValue.NameSynonym.Add(modeName);
            NameValues.Add(nameValue);
        }

        public void AddSetting(string settingName, LanguageEnum language)
        {
            var setting = new Setting(settingName);
            var values = new SettingValues(language);
            values.SettingSynonym.Add(settingName);
            setting.SettingValues.Add(values);

            Settings.Add(setting);
        }

        /// <summary>
        /// Arbitrary value for device manufacturer’s reference.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; }

        /// <summary>
        /// You must pass at least one nameValues value for your mode.
        /// Consider mode/name value as a possible setting for your modeValue.
        /// Do not include a nameValue that is the same as settingName.
        /// Use your mode/name as used in Google Home app to populate nameSynonym.
        /// </summary>
        [JsonProperty("name_values")]
        public List<NameValue> NameValues { get; }

        /// <summary>
        /// Recommended values that have meaning, such as Quiet, Medium, and Loud.
        /// </summary>
        [JsonProperty("settings")]
        public List<Setting> Settings { get; }

        /// <summary>
        /// True or false, indicating if the set of synonyms caters for a linear set of modes as defined in the 'settings' entry.To define an available mode as ordered the attribute must be set to true, The default is false
        /// </summary>
        [JsonProperty("ordered")]
        public bool Ordered { get; }
    }
}
