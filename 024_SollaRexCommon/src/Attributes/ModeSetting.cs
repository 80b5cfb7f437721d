using System.Collections.Generic;
using Newtonsoft.Json;
using BOSCommon.Helpers;
using SollaRex.Common.Enums;

namespace SollaRex.Common.Attributes
{
    /// <summary>One setting of a mode in the availableModes attribute, with its synonyms per language.</summary>
    public class Setting
    {
        public Setting(string settingName)
        {
            SettingName = settingName;
            SettingValues = new List<SettingValues>();
        }

        [JsonProperty("setting_name")]
        public string SettingName { get; set; }

        [JsonProperty("setting_values")]
        public List<SettingValues> SettingValues { get; }
    }

    public class SettingValues
    {
        public SettingValues(LanguageEnum language)
        {
            SettingSynonym = new List<string>();
            Language = language.GetEnumDescription();
        }

        [JsonProperty("setting_synonym")]
        public List<string> SettingSynonym { get; set; }

        [JsonProperty("lang")]
        public string Language { get; set; }
    }
}
