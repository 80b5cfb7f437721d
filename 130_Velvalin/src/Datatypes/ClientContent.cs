/*
 * Groups a case_slot and a value_slot with a list of ClientCase entries; in XML the cases are
 * repeated case child elements with no wrapper, and in JSON they form an array named case.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    public class ClientContent
    {
        [JsonProperty(PropertyName = "case_slot")]
        [XmlAttribute("case_slot")]
        public string Case_slot { get; set; }
        [JsonProperty(PropertyName = "value_slot")]
        [XmlAttribute("value_slot")]
        public string Value_slot { get; set; }

        [JsonProperty(PropertyName = "case")]
        [XmlElement(ElementName = "case")]
        public List<ClientCase> Cases { get; set; }
    }
}
