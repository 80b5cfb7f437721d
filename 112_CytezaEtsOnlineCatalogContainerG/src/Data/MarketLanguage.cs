/*
 * Links one market to the languages offered in it, read from Language child elements in XML or
 * from required JSON properties.
 */
using System.Collections.Generic;
using System.Linq;
using Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data.Serialization;

namespace Cyteza.Ets.OnlineCatalog.ContainerGenerator.Data {
    public class MarketLanguage : IDeserializable<MarketLanguage> {
        [Newtonsoft.Json.JsonProperty(Required = Newtonsoft.Json.Required.Always)]
        public string Market { get; set; }

        [Newtonsoft.Json.JsonProperty(Required = Newtonsoft.Json.Required.Always)]
        public IEnumerable<string> Languages { get; set; }

        public MarketLanguage Deserialize(IDeserializerReader reader) {
            Market = reader.Attribute("Market");
            // This is a lazy query over the element readers, so each enumeration reads the
            // elements again. A Language element without the attribute yields null.
            Languages = reader.Elements("Language").Select(language => language.Attribute("Language"));
            return this;
        }
    }
}
