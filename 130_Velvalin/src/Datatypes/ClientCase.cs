/*
 * Holds one case of a ClientContent list: an on_value, a value, from and to bounds with their type
 * tags, and ico, id and color strings. All are strings written as JSON properties and XML
 * attributes with the same names, so nothing is parsed here.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Velvalin.Datatypes
{
    [Serializable]
    public class ClientCase
    {
        [JsonProperty(PropertyName = "on_value")]
        [XmlAttribute("on_value")]
        public string On_value { get; set; }
        /// <summary>
        /// The property is a lowercase value in code as well, so any code that reads it must use
        /// that exact casing.
        /// </summary>
        [JsonProperty(PropertyName = "value")]
        [XmlAttribute("value")]
        public string value { get; set; }
        [JsonProperty(PropertyName = "from")]
        [XmlAttribute("from")]
        public string From { get; set; }
        [JsonProperty(PropertyName = "from_type")]
        [XmlAttribute("from_type")]
        public string From_type { get; set; }
        [JsonProperty(PropertyName = "to")]
        [XmlAttribute("to")]
        public string To { get; set; }
        [JsonProperty(PropertyName = "to_type")]
        [XmlAttribute("to_type")]
        public string To_type { get; set; }
        [JsonProperty(PropertyName = "ico")]
        [XmlAttribute("ico")]
        public string Ico { get; set; }
        [JsonProperty(PropertyName = "id")]
        [XmlAttribute("id")]
        public string Id { get; set; }
        [JsonProperty(PropertyName = "color")]
        [XmlAttribute("color")]
        public string Color { get; set; }

    }
}
