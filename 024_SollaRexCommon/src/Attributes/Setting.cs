using System.Collections.Generic;
using Newtonsoft.Json;
using SollaRex.Common.Enums;
using BOSCommon.Helpers;

namespace SollaRex.Common.Attributes
{
    public class KeyValue
    {
        public KeyValue()
        {
            NameValues = new List<NameValue>();
        }

        /// <summary>
        /// The identifier for the item.
        /// </summary>
        [JsonProperty("key")]
        public string Key { get; set; }

        /// <summary>
        /// Name associated with the item.
        /// </summary>
        [JsonProperty("names")]
        public List<NameValue> NameValues { get; }
    }

    public class NameValue
    {
        public NameValue(LanguageEnum language)
        {
            NameSynonym = new List<string>();

            Language = EnumHelper.GetEnumDescription(language);
        }

        /// <summary>
        /// Simple speech friendly string that refers to the item's name.
        /// </summary>
        [JsonProperty("name_synonym")]
        public List<string> NameSynonym { get; set; }

        /// <summary>
        /// Google supports Arabic, Chinese, English, French, German, Italian, Korean, Portuguese, Spanish, and Thai.
        /// </summary>
        [JsonProperty("lang")]
        public string Language { get; set; }
    }
}
